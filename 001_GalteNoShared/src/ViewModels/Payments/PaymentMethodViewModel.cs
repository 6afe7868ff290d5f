/*
 * Describes one payment method with its type, display order, disabled state, and room-charge and
 * self-consumption flags. It also carries a SplitPaymentViewModel that tracks a numbered payment's
 * amounts and status.
 */
namespace GalteNo.Shared.ViewModels.Payments;

public class PaymentMethodViewModel
{
    public PaymentMethodType Type { get; set; }
    public string? Id { get; set; }
    public string? Name { get; set; }
    public bool IsDisabled { get; set; }
    public string? EftID { get; set; }
    public short? DisplayOrder { get; set; }
    public bool IsRoomCharge { get; set; }
    public bool IsSelfConsumption { get; set; }
    /// <summary>
    /// A new instance is created with each payment method, so this property is not null unless it
    /// is reassigned.
    /// </summary>
    public SplitPaymentViewModel SplitPaymentViewModel { get; set; } = new();
}

public class SplitPaymentViewModel
{
    public bool IsPaymentSuccess { get; set; }
    public int PaymentNo { get; set; }
    public decimal? AmountPaid { get; set; }
    public decimal? AmountToPay { get; set; }
    public bool IsLastPayment { get; set; }
    public bool CloseOrder { get; set; }
    public bool IsCurrentPayment { get; set; }
}
