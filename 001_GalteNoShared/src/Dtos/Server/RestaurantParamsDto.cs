/*
 * Holds restaurant-wide settings: two behavior flags, the self-consumption payment method, a
 * warning quantity and a default discount series.
 */
namespace GalteNo.Shared.Dtos.Server
{
    public class RestaurantParamsDto
    {
        public bool UseServSectionBU { get; set; }
        public bool ForbidItemSell { get; set; }
        public string? SelfConsumptionPaymentMethod { get; set; }
        public decimal? WarningMessageQuantity { get; set; }
        public string? DefaultDiscountEIPSeriesID { get; set; }
    }
}
