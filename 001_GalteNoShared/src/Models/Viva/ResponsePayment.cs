/*
 * Payment outcome: a success flag, a message, and transaction and document entry identifiers.
 */
namespace GalteNo.Shared.Models.Viva;

public class ResponsePayment
{
    public bool Success { get; set; }
    public string Message { get; set; }
    public string TransactionId { get; set; }
    public string AadeTransactionId { get; set; }
    public string DocEntryId { get; set; }
}
