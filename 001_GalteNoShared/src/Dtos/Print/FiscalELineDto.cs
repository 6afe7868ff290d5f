/*
 * Carries one fiscal document as a flat record: the issuer and customer identifiers, the document
 * type, series and number, lettered net and VAT amounts, a total and currency, and references to a
 * cancelled or replacement document.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{

    [Serializable]
    public class FiscalELineDto
    {
        public string? TIN { get; set; }
        public string? CustomerTIN { get; set; }
        public string? CustomerCard { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so it defaults to DateTime.MinValue when unset.
        /// </summary>
        public DateTime OfficialDateTime { get; set; }
        public string? InvoiceType { get; set; }
        public string? DocSeries { get; set; }
        public string? DocNumber { get; set; }
        public string? CanceledInvoiceType { get; set; }
        public string? CanceledDocSeries { get; set; }
        public string? CanceledDocNumber { get; set; }
        public string? VATExemptionArticle { get; set; }
        public string? FuelCode { get; set; }
        public decimal FuelQty { get; set; }
        public decimal RetentionValue { get; set; }
        public decimal ANetValue { get; set; }
        public decimal BNetValue { get; set; }
        public decimal CNetValue { get; set; }
        public decimal DNetValue { get; set; }
        /// <summary>
        /// Net values run from A to E, while the VAT fields run from A to D only.
        /// </summary>
        public decimal ENetValue { get; set; }
        public decimal AVAT { get; set; }
        public decimal BVAT { get; set; }
        public decimal CVAT { get; set; }
        public decimal DVAT { get; set; }
        public decimal Total { get; set; }
        public string? Currency { get; set; }

        /// <summary>
        /// ReplacementDocSeries and ReplacementDocNumber sit beside this flag, but nothing in this
        /// class ties them to it.
        /// </summary>
        public bool IsReplacement { get; set; }

        public string? ReplacementDocSeries { get; set; }

        public string? ReplacementDocNumber { get; set; }
    }
}
