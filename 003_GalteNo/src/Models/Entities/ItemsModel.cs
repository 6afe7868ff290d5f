/*
 * SQLite mapping for items: item and section ids, a nullable retail price and a tree category id,
 * beside the local auto key.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("Items")]

public class ItemsModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("ITEMID")]
    public string? ItemId { get; set; }

    [Column("SECTIONID")]
    public string? SectionId { get; set; }

    [Column("RETAILPRICE")]
    public decimal? RetailPrice { get; set; }

    [Column("TREECATEGORYID")]
    public string TreeCategoryId { get; set; }

}
