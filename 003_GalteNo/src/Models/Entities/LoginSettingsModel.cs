/*
 * Holds connection and login settings as a SQLite row; most defaults are set in initializers, so a
 * new instance carries them before anything is saved or loaded.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("loginsettings")]
public class LoginSettingsModel
{
    /// <summary>
    /// The key column is named id in lowercase.
    /// </summary>
    [PrimaryKey] [AutoIncrement] [Column("id")]
    public int Id { get; set; }

    public bool IsHotel { get; set; }
    public bool UseItemList { get; set; } = true;
    public string? IpAddress { get; set; }
    public int Port { get; set; } = 7002;
    public string? Company { get; set; } = "ΕΤΑΙ-001";
    public string? StationName { get; set; }
    public string? Branch { get; set; } = "000001";
    public string? Warehouse { get; set; } = "000001";
    public string? ApplicationName { get; set; }
    public string? DatabaseAlias { get; set; }
    public string ?HubIpAddress { get; set; }
    public int HubPort { get; set; } = 13777;
}
