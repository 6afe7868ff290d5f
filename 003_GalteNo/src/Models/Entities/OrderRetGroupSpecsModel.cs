/*
 * SQLite mapping that links an item id, a TiteId and an RsosId under the row's own Id, beside the
 * local auto key.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("OrderRetGroupSpecs")]

public class OrderRetGroupSpecsModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("HEID")]
    public string Id { get; set; }

    [Column("HETITEID")]
    public string? TiteId { get; set; }

    [Column("HEITEMID")]
    public string? ItemId { get; set; }

    [Column("HERSOSID")]
    public string? RsosId { get; set; }
}
