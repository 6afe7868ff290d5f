/*
 * Serializable payment-terminal response holding a signature, identifiers, a timestamp string,
 * integer net, VAT and total values, and terminal and device identifiers.
 */
using System;

namespace GalteNo.Shared.Models.Viva;

[Serializable]
public class EIPPaymentResponse
{
    public string Signature { get; set; }
    public string Uuid { get; set; }
    public string TimeStamp { get; set; }
    public int NetValue { get; set; }
    public int VatAmount { get; set; }
    public int TotalValue { get; set; }
    public string TerminalId { get; set; }
    public string DeviceId { get; set; }
}
