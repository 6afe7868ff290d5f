/*
 * Carries the fiscal signing output for a printed document: signature, QR code, texts and file
 * names, report bytes, a save-to-database flag and an optional poEIPResult.
 */
namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class PrintFiscalDataDto
    {
        public string? Signature { get; set; }
        public string? QRCode { get; set; }
        public string? AText { get; set; }
        public string? BText { get; set; }
        public string? AFilename { get; set; }
        public string? BFilename { get; set; }


        public byte[]? Report { get; set; }


        public bool SaveReportToDB { get; set; }

        public poEIPResult? EIPResult { get; set; }
    }
}
