/*
 * SQLite mapping of table codes to sections, by section id and code, with a nullable TableOrder
 * for ordering tables within a section.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("TablesPerSection")]
public class TablesPerSectionModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("SECTIONID")]
    public string? SectionId { get; set; }

    [Column("SECTIONCODE")]
    public string SectionCode { get; set; }

    [Column("TABLECODE")]
    public string TableCode { get; set; }

    [Column("TABLEORDER")]
    public int? TableOrder { get; set; }
}
