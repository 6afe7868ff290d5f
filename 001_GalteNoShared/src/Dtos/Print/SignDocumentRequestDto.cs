/*
 * Requests fiscal signing on a channel, with bytes or string data, an optional fiscal line and a
 * flag for including files.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class SignDocumentRequestDto
    {
        public int FiscalSignChannel { get; set; }

        public byte[]? TextToSign { get; set; }
        public string? DataStr { get; set; }

        public FiscalELineDto? ELine { get; set; }

        public bool IncludeFiscalFiles { get; set; }
    }

}
