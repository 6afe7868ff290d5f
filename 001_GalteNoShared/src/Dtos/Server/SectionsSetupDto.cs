/*
 * Collects one section's configuration: default IDs for the customer, price lists and document
 * series for each kind of sale and its return, print channels, the device manager address,
 * unofficial print settings, flags for what to send, and the section's payment methods and
 * categories.
 */
using GalteNo.Shared.Dtos.Orders;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Server
{
    public class SectionsSetupDto
    {
        public string? SectionId { get; set; }
        public string? CoverItemId { get; set; }
        public bool AutoCover { get; set; }
        public string? DefaultCstmId { get; set; }
        public string? BUId { get; set; }
        public string? CategoryId { get; set; }
        public bool RequiredBU { get; set; }
        public bool RequiredCash { get; set; }
        public string? DefaultPriceListId { get; set; }

        public string? DefaultSeriesPriceListId { get; set; }
        public string? DefaultRestDcsrId { get; set; }
        public string? DefaultRestDcsrTypeId { get; set; }
        public string? DefaultRoomChargeDcsrId { get; set; }
        public string? DefaultReturnRoomChargeDcsrId { get; set; }
        public string? DefaultAllInclusiveDcsrId { get; set; }
        public string? DefaultReturnAllInclusiveDcsrId { get; set; }
        public string? DefaultSelfConsDcsrId { get; set; }
        public string? ReturnDefaultSelfConsDcsrId { get; set; }
        public bool IsActive { get; set; }
        public string? OrderSeriesId { get; set; }
        public string? ReturnOrderSeriesId { get; set; }
        /// <summary>
        /// The channels are nullable shorts, so null stays distinct from channel 0.
        /// </summary>
        public short? DefaultDocChannel { get; set; }
        /// <summary>
        /// The device manager address and port are both strings, so the port is not checked as a
        /// number here.
        /// </summary>
        public string? DeviceManagerIPAddress { get; set; }

        public string? DeviceManagerPort {  get; set; }
        public short? OrderChannel { get; set; }
        public short? ReturnOrderChannel { get; set; }
        public short? ReturnReceiptChannel { get; set; }
        public short? SelfConsChannel { get; set; }
        public short? ReturnSelfConsChannel { get; set; }
        public string? ReceiptSeriesId { get; set; }
        public string? ReturnReceiptSeriesId { get; set; }
        public bool IsReceiptSeriesEIP { get; set; }
        public bool IsReceiptSeriesFiscalSignature { get; set; }
        public short? ReceiptChannel { get; set; }
        public string? UnofPrintType { get; set; }
        public string? UnofPrfrID { get; set; }
        public short? UnofChannel { get; set; }
        /// <summary>
        /// This is a single string rather than a list, and this class does not define its format.
        /// </summary>
        public string? EftChannels { get; set; }
        public string? HotelAISeriesId { get; set; }
        public string? HotelReturnAISeriesId { get; set; }
        public string? CompanyWarehouseId { get; set; }
        public bool SendKitchen { get; set; }
        public bool SendOrder { get; set; }
        public bool SendReceipt { get; set; }

        /// <summary>
        /// Both lists start empty, so callers can iterate them without null checks unless a
        /// deserializer sets them to null.
        /// </summary>
        public List<PaymentMethodDto> PaymentMethods { get; set; } = new List<PaymentMethodDto>();
        public List<PDACategoryDto> PDACategories { get; set; } = new();
    }
}
