/*
 * Payment request holding provider, app and transaction identifiers, integer amount and tip, a
 * flag for showing the result, and signature data.
 */
namespace GalteNo.Shared.Models.Viva;

public class RequestPayment
{
    /// <summary>
    /// Defaults to a fixed value unless the caller overwrites it.
    /// </summary>
    public string ProviderId { get; set; } = "104";
    public string AppId { get; set; }
    public string Uuid { get; set; }
    public int Amount { get; set; }
    public int TipAmount { get; set; }
    public bool ShowTransactionResult { get; set; }
    public string AadeProviderSignatureData { get; set; }
    public string AadeProviderSignature { get; set; }
}
