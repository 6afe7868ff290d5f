/*
 * Holds one note entry on an order line: its ID, three reference IDs and the note text.
 */
namespace GalteNo.Shared.ViewModels.Orders;

public class PDASpecificsPerEntryLineViewModel
{
    public string? ID { get; set; }
    public string? RtelID { get; set; }
    public string? RocsID { get; set; }
    public string? RocpID { get; set; }
    public string? Notes { get; set; }
}
