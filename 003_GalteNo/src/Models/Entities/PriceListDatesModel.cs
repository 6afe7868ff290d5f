/*
 * SQLite mapping for a dated period of a price list, keyed by PrlsId, with separate date and time
 * bounds, factors, audit user ids and revision counters.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("PriceListDates")]
public class PriceListDatesModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }
    
    [Column("HEID")]
    public string? HeId { get; set; }

    [Column("HEPRLSID")]
    public string? PrlsId { get; set; }

    [Column("HEFROMDATE")]
    public DateTime? FromDate { get; set; }

    [Column("HENAME")]
    public string? Name { get; set; }

    /// <summary>
    /// Factor is a string while RetailFactor is a decimal, so only RetailFactor can be used in
    /// arithmetic without parsing first.
    /// </summary>
    [Column("HEFACTOR")]
    public string? Factor { get; set; }

    [Column("HERETAILFACTOR")]
    public decimal? RetailFactor { get; set; }

    [Column("HECREATIONDATE")]
    public DateTime? CreationDate { get; set; }

    [Column("HECREATIONUSRSID")]
    public string? CreationUsrsId { get; set; }

    [Column("HEUPDATEUSRSID")]
    public string? UpdatedUsrsId { get; set; }

    [Column("HEREVISIONNUMBER")]
    public int? RevisionNumber { get; set; }

    /// <summary>
    /// FromDate and ToDate are both nullable, so either bound of the period may be absent.
    /// </summary>
    [Column("HETODATE")]
    public DateTime? ToDate { get; set; }

    [Column("HEREFNUMBER")]
    public int? RefNumber { get; set; }

    [Column("HEDISCNOTALLOW")]
    public string? DiscNotAllow { get; set; }

    /// <summary>
    /// Times are stored as full DateTime values, so each also carries a date part.
    /// </summary>
    [Column("HEFROMTIME")]
    public DateTime? FromTime { get; set; }

    [Column("HETOTIME")]
    public DateTime? ToTime { get; set; }

    [Column("HEREPLREVNUM")]
    public int? ReplRevNum { get; set; }
}
