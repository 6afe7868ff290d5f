/*
 * Holds the outcome of one card transaction. Success is a flag kept apart from the response and
 * result code strings, and nothing here derives one from the other.
 */
using System;

namespace GalteNo.Shared.Dtos.Eft
{
  [Serializable]
  public class EftTransResultDto
  {
    public bool Success { get; set; }
    public string ResponseCode { get; set; }
    
    public string ResultCode { get; set; }
    
    public string ResultMessage  { get; set; }

    public string Device { get; set; }
    /// <summary>
    /// Non-nullable, so an unset amount reads as 0.
    /// </summary>
    public decimal Amount { get; set; }
    public string Card { get; set; }
    public string CardType { get; set; }
    public string Bank { get; set; }
    public string AuthorizationCode { get; set; }
    public string BatchNo { get; set; }
    public string Number { get; set; }
    public string ReferenceNumber { get; set; }
    /// <summary>
    /// Kept as a string; nothing here parses it into a date.
    /// </summary>
    public string TimeStamp { get; set; }
    public string TransactionID { get; set; }
    /// <summary>
    /// A string here, whereas the response wrapper types its ProviderSignature as object.
    /// </summary>
    public string ProviderSignature { get; set; }
    public string EcrToken { get; set; }
    public string EcrTransResult { get; set; }
    public string TransactionKey { get; set; }
    public string Description { get; set; }
    public object AdditionalInfo { get; set; }
    public string EcrID { get; set; }
  }
}
