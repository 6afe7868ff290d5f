/*
 * Describes one payment device entry: channel, description, device and terminal identifiers,
 * codes, and two numeric fields that start at zero.
 */
namespace GalteNo.Shared.ViewModels.Eft;
public class EftPosDeviceViewModel
{
    public short? Channel { get; set; }
    public string? Description { get; set; }
    public string? Device { get; set; }
    public string? DeviceID { get; set; }
    public string? TerminalID { get; set; }
    public short IsA1098A1155 { get; set; } = 0;
    public string? NspCode { get; set; }
    public int AcquirerID { get; set; } = 0;
    public string? SourceCode { get; set; }
}
