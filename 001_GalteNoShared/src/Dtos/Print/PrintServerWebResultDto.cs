/*
 * Describes one printable output from the print server: its file name and bytes, report definition
 * text, data, copy number, authentication mode, document type, a short fiscal flag, web fiscal
 * data and document IDs.
 */
using System;
using Newtonsoft.Json;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class PrintServerWebResultDto
    {
        public PrintFiscalDataForWebDto? FiscalDataForWeb { get; set; }

        public string? Filename { get; set; }

        public byte[]? Stream { get; set; }

        public string? ReportFRX { get; set; }

        public string? Data { get; set; }

        public int CopyNo { get; set; }

        public AuthModeEnum AuthenticationMode { get; set; }
        public PrintDocTypesDto? PrintDocType { get; set; }
        public short IsFiscal { get; set; }

        public string? DocID { get; set; }

        public string? DpriID { get; set; }
    }
}
