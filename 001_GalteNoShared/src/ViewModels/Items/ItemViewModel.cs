/*
 * Holds one item as listed for ordering: ID, code, name, price text, flags and links to a course
 * and a MsntID, plus quantity, order line and discount type, which carry no PylonPropertyName tag.
 */
namespace GalteNo.Shared.ViewModels.Items;

using GalteNo.Shared.Attributes;

public class ItemViewModel
{
    [PylonPropertyName("heID")]
    public string? Id { get; set; }
    [PylonPropertyName("heCode")]
    public string? Code { get; set; }
    [PylonPropertyName("heName")]
    public string? Name { get; set; }
    /// <summary>
    /// Price is kept as a string here, not as a decimal.
    /// </summary>
    [PylonPropertyName("Price")]
    public string? Price { get; set; }
    [PylonPropertyName("heChangePrice")]
    public short ChangePrice { get; set; }
    [PylonPropertyName("HERSMCID")]
    public string? CourseId { get; set; }
    [PylonPropertyName("HESALALTERMUPRICE")]
    public short SALALTERMUPRICE { get; set; }
    [PylonPropertyName("heMsntID")]
    public string? MsntID { get; set; }
    public decimal? Quantity { get; set; }
    public string? OrderLineID { get; set; }
    [PylonPropertyName("heAutoSpecs")]
    public short AutoSpecs { get; set; }
    public short? DiscountType { get; set; }
}
