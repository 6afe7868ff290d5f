namespace GalteNo.Shared.Dtos.Print
{
    /// <summary>
    /// Carries fiscal data, the bytes to sign and the E-line to the web client.
    /// </summary>
    [Serializable]
    public class PrintFiscalDataForWebDto
    {
        /// <summary>        
        ///  This is the Invoice numbering of the printed document EPIDocID
        /// </summary>
        public PrintFiscalDataDto? FiscalData { get; set; }

        /// <summary>
        ///  Data to be signed by smart card reader
        /// </summary>
        public byte[]? TextToSign { get; set; }

        /// <summary>
        /// The E-line values sent with the signing request.
        /// </summary>
        public FiscalELineDto? ELine { get; set; }
    }
}
