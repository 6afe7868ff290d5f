/*
 * Holds four default IDs for a retail station, all as nullable strings.
 */
namespace GalteNo.Shared.Dtos.Server
{
    public class RetailStationsParamsDto
    {
        public string? DefaultBUId { get; set; }
        public string? DefaultPriceListId { get; set; }
        public string? DefaultResSection { get; set; }
        public string? DefaultRestDsrTypeID { get; set; }
    }
}
