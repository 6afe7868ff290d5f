/*
 * Holds the returned fields of an EIP result: QR code, report bytes, provider and UID identifiers,
 * mark, auth code, URL, name, creation values, status codes, error and warning details, and flags
 * for skipping the message display and printing offline.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class poEIPResult
    {
        public string? QRCode { get; set; }
        public byte[]? Report { get; set; }
        public string? ProviderID { get; set; }
        public string? UID { get; set; }
        /// <summary>
        /// Mark is a non-nullable long, so it reads 0 when no value was set.
        /// </summary>
        public long Mark { get; set; }
        public string? AuthCode { get; set; }
        public string? Url { get; set; }
        public string? Name { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? CreationTime { get; set; }
        public short Status { get; set; }
        public short PdfSent { get; set; }
        public string? ErrorMessages { get; set; }
        public string? ErrorCategory { get; set; }
        public string? WarningMessages { get; set; }
        public string? FileName { get; set; }
        public string? ErrorCode { get; set; }
        public bool SkipDisplayMessage { get; set; }
        public bool PrintOffline { get; set; } = false;
        public short? B2GMainStatus { get; set; }
    }

}
