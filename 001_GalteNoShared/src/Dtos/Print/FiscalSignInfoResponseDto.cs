using System;

namespace GalteNo.Shared.Dtos.Print
{
    /// <summary>
    /// Signing result returned by the fiscal device.
    /// </summary>
    [Serializable]
    public class FiscalSignInfoResponseDto
    {
        /// <summary>
        /// Serial, signature and QR code come from the device and are printed on the document.
        /// </summary>
        public string? Serial { get; set; }
        public string? Signature { get; set; }
        public string? QRCode { get; set; }
        /// <summary>
        /// The A and B texts come paired with their file names.
        /// </summary>
        public string? AText { get; set; }
        public string? BText { get; set; }
        public string? AFileName { get; set; }
        public string? BFileName { get; set; }
        public string? Result { get; set; }

        /// <summary>
        /// if Fiscal Device supports ZReports, fill this field with Z Report Numbers.
        /// </summary>
        public ZReportDto? ZReport { get; set; }
    }
}
