using System;
using System.Linq;

namespace GalteNo.Shared.Dtos.Print
{
    /// <summary>
    /// Print document type settings: fiscal status, copies, auto actions, channels and form.
    /// </summary>
    [Serializable]
    public class PrintDocTypesDto
    {
        public string Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Runtime Type of the data; a Type does not survive plain JSON serialization.
        /// </summary>
        public Type DataType { get; set; }

        /// <summary>
        /// If Obj One or more Fiscal Documents listen the Fiscal Emulator else the Normal Printer
        /// </summary>
        public short IsFiscal { get; set; }

        /// <summary>
        /// If Cursor contained
        /// </summary>
        public short MultCopies { get; set; }

        /// <summary>
        /// Flags here are shorts, used as 0 or 1.
        /// </summary>
        public short AutoPrint { get; set; }

        public short AutoEmailAttach { get; set; }

        public string? PrFrID { get; set; }

        public short AsyncExec { get; set; }

        public string PrintFormName { get; set; }

        /// <summary>
        /// Raw bytes of the form or data to print.
        /// </summary>
        public byte[] Data { get; set; }

        public short? Selected { get; set; }

        public string PrintType { get; set; }

        public string PrintManagerID { get; set; }

        /// <summary>
        /// This property is being populated from the PaymentLogicalPrinters.PrinterID field
        /// and has to do with the "Del_Execute" method of PrintTransferLogic. This is the only
        /// place where the FiscalDeviceSerial is set to a non-empty value.
        /// </summary>
        public string FiscalDeviceSerial { get; set; }

        /// <summary>
        /// One copy description per copy, up to five.
        /// </summary>
        public string CopyDescr01 { get; set; }
        public string CopyDescr02 { get; set; }
        public string CopyDescr03 { get; set; }
        public string CopyDescr04 { get; set; }
        public string CopyDescr05 { get; set; }
        /// <summary>
        /// A short flag for EIP, separate from the nullable AuthenticationMode below.
        /// </summary>
        public short AuthModeIsEIP { get; set; }

        /// <summary>
        /// PrinterChannel is known before payment.
        /// </summary>
        public short? PrinterChannel { get; set; }

        /// <summary>
        /// Used only between CPrinterAllocator and CReportDefinitions and always for Receipts,
        /// this way we knows which channel to use AFTER he has payed, as in all older cases the printer is knows
        /// BEFORE the receipt is paid.
        /// </summary>
        public short? FiscalSignChannel { get; set; }

        /// <summary>
        /// Nullable short, while the web result uses an enum.
        /// </summary>
        public short? AuthenticationMode { get; set; }
    }
}
