/*
 * SQLite mapping for a price list header: string Id and code, currency and company ids, nullable
 * int domain, type and active values, revision counters, intercompany fields, and ids of
 * associated and discount lists.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("PriceLists")]
public class PriceListsModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    [Column("HEID")]
    public string Id { get; set; }
    
    [Column("HEDOMAIN")]
    public int? Domain { get; set; }

    [Column("HECOMPID")]
    public string? CompId { get; set; }

    [Column("HEACTIVE")]
    public int? Active { get; set; }

    [Column("HEASSOCIATEDPRLSID")]
    public string? AssociatedPrlsId { get; set; }

    [Column("HECURRID")]
    public string CurrId { get; set; }

    [Column("HECODE")]
    public string Code { get; set; }
    
    [Column("HEREVISIONNUMBER")]
    public int? RevisionNumber { get; set; }

    [Column("HETYPE")]
    public int? Type { get; set; }

    /// <summary>
    /// Column HEDISCNOTALLOW is exposed as the string DiscontAllow, so its stored text is kept as
    /// it is.
    /// </summary>
    [Column("HEDISCNOTALLOW")]
    public string? DiscontAllow { get; set; }

    [Column("HEINTERCOMPANY")]
    public int? InterCompany { get; set; }

    [Column("HEINTERCOMPANYCODE")]
    public string? InterCompanyCode { get; set; }

    [Column("HEREPLREVNUM")]
    public int? ReplRevNum { get; set; }

    /// <summary>
    /// Property DrplId maps to column HEDPRLID; LINQ queries use the property name and raw SQL uses
    /// the column name.
    /// </summary>
    [Column("HEDPRLID")]
    public string? DrplId { get; set; }

    [Column("HEDISCDPRLID")]
    public string? DiscDprlId { get; set; }
}
