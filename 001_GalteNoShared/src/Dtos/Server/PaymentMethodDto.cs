/*
 * Describes a payment method: its type, ID, name, EFT link, display order, and room-charge and
 * self-consumption flags.
 */
namespace GalteNo.Shared.Dtos.Server
{
    [Serializable]
    public class PaymentMethodDto
    {
        public PaymentMethodType Type { get; set; }
        public string? ID { get; set; }
        public string? Name { get; set; }

        public string? EftID { get; set; }
        public short? DisplayOrder { get; set; }

        public bool IsRoomCharge { get; set; }
        public bool IsSelfConsumption { get; set; }
    }
}
