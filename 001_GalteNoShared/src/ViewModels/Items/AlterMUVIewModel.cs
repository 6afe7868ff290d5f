/*
 * Holds one record with ID, MsntID, code, several names and a description, a calculation type, a
 * factor ratio and two short values, each property tagged with a PylonPropertyName string.
 */
namespace GalteNo.Shared.ViewModels.Items;

using GalteNo.Shared.Attributes;

public class AlterMUVIewModel
{
    [PylonPropertyName("heID")]
    public string? Id { get; set; }
    [PylonPropertyName("heMsntID")]
    public string? MsntID { get; set; }
    [PylonPropertyName("heCode")]
    public string? Code { get; set; }
    [PylonPropertyName("heName")]
    public string? Name { get; set; }
    [PylonPropertyName("AMName")]
    public string? AMName { get; set; }
    [PylonPropertyName("MName")]
    public string? MName { get; set; }
    [PylonPropertyName("MDescr")]
    public string? MDescr { get; set; }
    [PylonPropertyName("heMsntCalcType")]
    public short? MsntCalcType { get; set; }
    [PylonPropertyName("heFactorRatio")]
    public decimal? FactorRatio { get; set; }
    /// <summary>
    /// RetailDefault and AppliedMsnt are non-nullable, so an unset value stays 0 rather than null.
    /// </summary>
    [PylonPropertyName("heRetailDefault")]
    public short RetailDefault { get; set; }
    [PylonPropertyName("heAppliedMsnt")]
    public short AppliedMsnt { get; set; }
}
