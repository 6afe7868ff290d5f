/*
 * SQLite mapping for an order specific: code, name, revision number, display order, a maximum
 * selection count, and nullable int flags for auto specs and mandatory selection.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("OrderSpecifics")]

public class OrderSpecificsModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("HEID")]
    public string? Id { get; set; }

    [Column("HEAUTOSPECS")]
    public int? AutoSpecs { get; set; }

    [Column("HECODE")]
    public string? Code { get; set; }

    [Column("HENAME")]
    public string? Name { get; set; }

    [Column("HEREVISIONNUMBER")]
    public int? RevisionNumber { get; set; }

    [Column("HEMAXSELECTION")]
    public int? MaxSelection { get; set; }

    [Column("HEDISPLAYORDER")]
    public int? DisplayOrder { get; set; }

    [Column("HEISMANDATORY")]
    public int? IsMandatory { get; set; }
}
