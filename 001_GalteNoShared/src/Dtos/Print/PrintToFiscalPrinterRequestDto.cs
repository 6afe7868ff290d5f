/*
 * Asks a fiscal printer to print a data set held as a string. The print domain defaults to
 * "Sales", and the channel and application domain are ints that stay 0 when unset.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class PrintToFiscalPrinterRequestDto
    {
        /// <summary>
        ///  "Sales"
        /// </summary>
        public string PrintDomain { get; set; } = "Sales";

        /// <summary>
        /// PrintFiscalPrintChannelDto.Channel
        /// </summary>
        public int FiscalPrinterChannel { get; set; }

        public string? DataSet { get; set; }

        /// <summary>
        /// PrintFiscalPrintChannelDto.ApplicationDomain
        /// </summary>
        public int ApplicationDomain { get; set; }
    }
}
