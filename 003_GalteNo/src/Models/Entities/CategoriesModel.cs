/*
 * SQLite table mapping for categories: an auto-increment local key separate from the string Id, a
 * parent id for nesting, and nullable color, display order, item sum, level and delete-flag
 * columns.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("Categories")]
public class CategoriesModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("HEID")]
    public string Id { get; set; }

    /// <summary>
    /// Level is stored as a column, not computed from ParentId.
    /// </summary>
    [Column("HEPARENTID")]
    public string ParentId { get; set; }

    [Column("HECODE")]
    public string Code { get; set; }

    [Column("HENAME")]
    public string Name { get; set; }

    [Column("HECOLOR")]
    public int? Color { get; set; }

    [Column("HEPDADISPLAYORDER")]
    public int? PDADisplayOrder { get; set; }

    [Column("HEITEMSUM")]
    public int? ItemSum { get; set; }

    [Column("HELEVEL")]
    public int? Level { get; set; }

    [Column("HEFORDELETE")]
    public bool? ForDelete { get; set; }
}
