/*
 * SQLite mapping for a spec row: description, display order, group, and flags for active and
 * default state, plus combine and not-combine fields stored as strings.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("OrderCommSpecs")]

public class OrderCommSpecsModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("HERSOSID")]
    public string? RsosId { get; set; }

    [Column("HEDESCRIPTION")]
    public string? Description { get; set; }

    [Column("HEDISPLAYORDER")]
    public int? DisplayOrder { get; set; }

    [Column("HEGROUP")]
    public int? Group { get; set; }

    /// <summary>
    /// These flags are nullable ints rather than bools, so null, 0 and any other value are kept
    /// exactly as stored.
    /// </summary>
    [Column("HEACTIVE")]
    public int? Active { get; set; }

    [Column("HEISDEFAULT")]
    public int? IsDefault { get; set; }

    [Column("HENOTCOMBINEWITH")]
    public string? NotCombineWith { get; set; }

    [Column("HECOMBINEWITH")]
    public string? CombineWith { get; set; }

    [Column("HECOMPSPECID")]
    public string? CompSpecId { get; set; }
}
