/*
 * Stores startup values as a SQLite row, with several list and parameter fields kept as plain
 * strings rather than child tables.
 */
using Newtonsoft.Json;
using SQLite;

namespace GalteNo.Models.Entities;

[Table("InitialData")]
public class InitialDataModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }

    /// <summary>
    /// Properties without a Column attribute map to columns named after the property itself.
    /// </summary>
    public int MaxEFTPosNumber { get; set; }

    public string CompId { get; set; }

    public string CmbrId { get; set; }

    public string PDARoleId { get; set; }
    
    public string SubnetKey { get; set; }

    [JsonProperty]
    public bool IsCompany1155 { get; set; }

    [JsonProperty]
    public string SectionIDList { get; set; }

    [JsonProperty]
    public string SectionsSetupList { get; set; }

    [JsonProperty]
    public string RestaurantParams { get; set; }

    [JsonProperty]
    public string CoursesList { get; set; }

    [JsonProperty]
    public string MeasurementUnitList { get; set; }

    [JsonProperty]
    public string PdaRestActionsList { get; set; }
}
