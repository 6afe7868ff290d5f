/*
 * Lists authorization modes for printing, with None as the zero default.
 */
using System;

namespace GalteNo.Shared.Dtos.Print
{
    [Serializable]
    public enum AuthModeEnum
    {
        None = 0,
        FiscalSignature = 1,
        EIP = 2,
        FiscalPrinter = 3,
    }
}
