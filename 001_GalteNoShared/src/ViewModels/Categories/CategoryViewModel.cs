/*
 * Category row filled by PylonPropertyMapper. Its nullable numbers stay null when the column is
 * absent or DBNull.
 */
using GalteNo.Shared.Attributes;

namespace GalteNo.Shared.ViewModels.Categories;

public class CategoryViewModel
{
    [PylonPropertyName("heID")]
    public string Id { get; set; }

    /// <summary>
    /// The mapper unwraps int? to Int32, so a decimal cell of 3 becomes 3.
    /// </summary>
    [PylonPropertyName("hePdaDisplayOrder")]
    public int? PdaDisplayOrder { get; set; }

    [PylonPropertyName("heCode")]
    public string Code { get; set; }

    [PylonPropertyName("heName")]
    public string Name { get; set; }

    [PylonPropertyName("heColor")]
    public string Color { get; set; }

    [PylonPropertyName("hePdaName")]
    public string PdaName { get; set; }

    [PylonPropertyName("heItemSum")]
    public int? ItemSum { get; set; }

    /// <summary>
    /// A cell value outside the range of short makes the conversion throw.
    /// </summary>
    [PylonPropertyName("heLevel")]
    public short? Level { get; set; }
}
