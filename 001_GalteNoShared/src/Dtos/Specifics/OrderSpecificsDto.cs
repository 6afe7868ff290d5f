/*
 * Flattens one specific together with its group: the group's ID, name, order, maximum selection
 * and mandatory flag, then the specific's ID, default flag, description, order, chargeable value,
 * item, price list, price and selection state.
 */
using Newtonsoft.Json.Linq;

namespace GalteNo.Shared.Dtos.Specifics
{
    [Serializable]
    public class OrderSpecificsDto
    {
        public string? ResOrderSpecificsID { get; set; }
        public string? ResOrderSpecificsName { get; set; }
        public int ResOrderSpecificsDisplayOrder { get; set; }
        public int ResOrderSpecificsMaxSelection { get; set; }
        public bool ResOrderSpecificsIsMandatory { get; set; }
        public string? SpecificsID { get; set; }
        public bool SpecificIsDefault { get; set; }
        public string? SpecificsDescription { get; set; }
        public int DisplayOrder { get; set; }
        public int Chargeable { get; set; }
        public string? SpecificsItemID { get; set; }
        public string? PriceListID { get; set; }
        /// <summary>
        /// Price is nullable, so a specific without a price stays null rather than 0.
        /// </summary>
        public decimal? Price { get; set; }
        public bool IsSelected { get; set; }       
    }
}
