/*
 * Holds one group of order specifics with its settings and its options grouped by string key. It
 * also has checkedValue, which maps string keys to inner string dictionaries.
 */
namespace GalteNo.Shared.ViewModels.Specifics;

using System.Collections.Generic;
using System.Linq;

public class GroupedOrderSpecsViewModel
{
    public string? ResOrderSpecificsID { get; set; }
    public bool ResOrderSpecificsIsMandatory { get; set; }
    public string? ResOrderSpecificsName { get; set; }
    public int ResOrderSpecificsDisplayOrder { get; set; }
    public int ResOrderSpecificsMaxSelection { get; set; }
    public List<IGrouping<string, OrderSpecificsViewModel>> SpecsList { get; set; } = [];
    /// <summary>
    /// This is a public field, not a property, and it starts empty.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> checkedValue = [];
}
