/*
 * Requests printing of report bytes under a file name, on an optional channel, with optional
 * fiscal data.
 */
namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class PrintDocumentRequestDto
    {
        public short? PrinterChannel { get; set; }
        public string? FileName {  get; set; }
        public byte[]? ReportBytes { get; set; }

        public PrintFiscalDataDto? PrintFiscalData { get; set; }
    }
}
