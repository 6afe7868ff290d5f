/*
 * Holds one flat row that joins a specifics group's settings with one of its options: default
 * flag, description, display order, charge, item, price list, price and selection.
 */
namespace GalteNo.Shared.ViewModels.Specifics;

using System;

/// <summary>
/// The Serializable attribute lets serializers that require it accept this type.
/// </summary>
[Serializable]
public class OrderSpecificsViewModel
{
    // ResOrderSpecifics
    public string? ResOrderSpecificsID { get; set; }
    public string? ResOrderSpecificsName { get; set; }
    public int ResOrderSpecificsDisplayOrder { get; set; }
    public int ResOrderSpecificsMaxSelection { get; set; }
    public bool ResOrderSpecificsIsMandatory { get; set; }

    // ResOrderSpecificsOptions
    public string? SpecificsID { get; set; }
    public bool SpecificIsDefault { get; set; }
    public string? SpecificsDescription { get; set; }
    public int DisplayOrder { get; set; }
    /// <summary>
    /// Chargeable is an int, not a bool.
    /// </summary>
    public int Chargeable { get; set; }
    public string? SpecificsItemID { get; set; }
    public string? PriceListID { get; set; }
    public decimal? Price { get; set; }
    public bool IsSelected { get; set; }
}
