/*
 * Holds a price list's ID, code and name, tagged heID, heCode and heName.
 */
namespace GalteNo.Shared.ViewModels.Orders;

using GalteNo.Shared.Attributes;

public class PriceListViewModel
{
    [PylonPropertyName("heID")]
    public string? Id { get; set; }
    [PylonPropertyName("heCode")]
    public string? Code { get; set; }
    [PylonPropertyName("heName")]
    public string? Name { get; set; }
}
