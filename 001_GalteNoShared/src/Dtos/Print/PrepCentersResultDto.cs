/*
 * Groups the documents to print on one printer, which is identified by name, address and an
 * optional channel.
 */
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public class PrepCentersResultDto
    {
        public string PrinterName { get; set; }
        public string PrinterAddress { get; set; }

        public short? Channel { get; set; }

        public List<PrintServerWebResultDto> DocsToPrint { get; set; } = new();
    }
}
