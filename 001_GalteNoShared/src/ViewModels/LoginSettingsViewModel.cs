namespace GalteNo.Shared.ViewModels;

/// <summary>
/// Connection and location settings entered at login; both ports default to 0 until set.
/// </summary>
public class LoginSettingsViewModel
{
    // Properties for IP Address and Port
    public string? IpAddress { get; set; }
    public int Port { get; set; }

    // Properties for Location
    public string? StationName { get; set; }
    public string? ApplicationName { get; set; }
    public string? DatabaseAlias { get; set; }
    public string? Company { get; set; }
    public string? Branch { get; set; }
    public string? Warehouse { get; set; }

    // Properties for Hub
    public string? HubIpAddress { get; set; }
    public int HubPort { get; set; }
}
