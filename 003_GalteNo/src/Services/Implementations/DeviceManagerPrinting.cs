/*
 * Sends print jobs to a device-manager HTTP service and coordinates them with server calls made
 * through the injected web services. A fiscal-signature print first signs the document through the
 * device service. It then copies the returned signature fields into the caller's
 * PrintServerWebResultDto, asks the server to embed them into a report, and prints the resulting
 * bytes through PrintDocument. Fiscal documents that got a signature are then marked as printed. A
 * fiscal-printer print fetches data for the current order from the server and forwards it to the
 * device service. On each path the first failure sets ErrorMessage on the returned ResponseResult
 * and ends the method, so later steps never run.
 */
using GalteNo.Helpers.JsonConverters;
using GalteNo.Helpers.Printing;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using System.Net;
using System.Net.Http.Json;

namespace GalteNo.Services.Implementations
{
    /// <summary>
    /// Holds one server web-service client per reply type: print data, untyped replies and report
    /// bytes. The HttpClient for the device service is passed into each call rather than stored.
    /// </summary>
    public class DeviceManagerPrinting : DeviceManagerPrintingBase, IDeviceManagerPrinting
    {
        private readonly IGlobalDataService _dataTransferService;
        private readonly IPylonWebService<PrintServerWebResultDto> _pylonPrintWebService;
        private readonly IPylonWebService<object> _pylonObjPrintWebService;
        private readonly IMessageNotificationService _notificationService;
        /// <summary>
        /// Yields raw report bytes and is used only to fetch the report with the signature
        /// embedded.
        /// </summary>
        private readonly IPylonWebService<byte[]> _pylonEmbedReportWebService;
        public DeviceManagerPrinting(IPylonWebService<object> pylonObjPrintWebService, IGlobalDataService dataTransferService, IPylonWebService<PrintServerWebResultDto> pylonPrintWebService, IPylonWebService<byte[]> pylonEmbedReportWebService, IMessageNotificationService notificationService)
        {
            _dataTransferService = dataTransferService;
            _pylonEmbedReportWebService = pylonEmbedReportWebService;
            _notificationService = notificationService;
            _pylonObjPrintWebService = pylonObjPrintWebService;
            _pylonPrintWebService = pylonPrintWebService;
        }
        /// <summary>
        /// Runs four steps in order: sign, embed, print, mark printed. channel selects the printer
        /// for the final print and is separate from the signing channel read from the document
        /// type. The method writes into printServerWebResult.FiscalDataForWeb.FiscalData, so the
        /// caller's object keeps the signature fields even when a later step fails.
        /// </summary>
        public async Task<ResponseResult<bool>> PrintFiscalSignature(HttpClient httpClient, PrintServerWebResultDto printServerWebResult, short? channel, CancellationToken cancellationToken)
        {
            var result = new ResponseResult<bool>();
            short? fiscalSignChannel = printServerWebResult.PrintDocType.FiscalSignChannel;
            // Without a signing channel no request is sent, and the method returns at once with
            // the resource message.
            if (!fiscalSignChannel.HasValue)
            {
                result.ErrorMessage = StringResources.sNotNullFiscalSignalChannel;
                return result;
            }


            var request = new SignDocumentRequestDto
            {
                FiscalSignChannel = fiscalSignChannel.Value,
                TextToSign = printServerWebResult.FiscalDataForWeb.TextToSign,
                ELine = printServerWebResult.FiscalDataForWeb.ELine,
                IncludeFiscalFiles = true,
                DataStr = printServerWebResult.Data
            };

            // Only HttpRequestException is caught here; any other exception, including
            // cancellation through cancellationToken, reaches the caller.
            try
            {
                using (var response = await httpClient.PostAsJsonAsync("/devicesmanager/web/api/FiscalSignature/SignDocument", request, cancellationToken))
                {
                    // Only status 200 is parsed as a device reply. Any other status, even another
                    // 2xx code, returns the raw body as the error text.
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var responseContent = response.Content)
                        {
                            var contenString = await responseContent.ReadAsStringAsync();
                            var deviceManagerResponse = JsonHelper.Deserialize<DeviceManagerResponseDto>(contenString);
                            if (deviceManagerResponse.Success)
                            {
                                // Data is converted to a string and parsed a second time as
                                // FiscalSignInfoResponseDto. The null-conditional reads mean a
                                // null parse result sets every FiscalData field below to null
                                // instead of throwing.
                                var signResponse = JsonHelper.Deserialize<FiscalSignInfoResponseDto>(deviceManagerResponse.Data.ToString());
                                printServerWebResult.FiscalDataForWeb.FiscalData.AText = signResponse?.AText;
                                printServerWebResult.FiscalDataForWeb.FiscalData.BText = signResponse?.BText;
                                printServerWebResult.FiscalDataForWeb.FiscalData.AFilename = signResponse?.AFileName;
                                printServerWebResult.FiscalDataForWeb.FiscalData.BFilename = signResponse?.BFileName;
                                printServerWebResult.FiscalDataForWeb.FiscalData.QRCode = signResponse?.QRCode;
                                printServerWebResult.FiscalDataForWeb.FiscalData.Signature = signResponse?.Signature;
                                // The whole printServerWebResult, now holding the signature
                                // fields, is the single argument. The copy above must therefore
                                // happen before this request, or the server embeds stale values.
                                var serverReq = new ServerRequestDto { Domain = "Hercules", Logic = "PrintFormsExt", Operation = "TouchEmbedSignatureToReport", Args = new object[] { printServerWebResult } };
                                var embedResult = await _pylonEmbedReportWebService.ServerRequest(serverReq);
                                if (!embedResult.Success)
                                {
                                    result.ErrorMessage = embedResult.ErrorMessage;
                                    return result;
                                }
                                var report = embedResult.Data;
                                // The report with the embedded signature, the fiscal data just
                                // filled in and the file name go to the printer chosen by channel.
                                var documentRequest = new PrintDocumentRequestDto()
                                {
                                    PrinterChannel = channel,
                                    ReportBytes = report,
                                    PrintFiscalData = printServerWebResult.FiscalDataForWeb?.FiscalData,
                                    FileName = printServerWebResult.Filename
                                };
                                var printResult = await PrintDocument(httpClient, printServerWebResult, cancellationToken, documentRequest);
                                if (!printResult.Success)
                                {
                                    result.ErrorMessage = printResult.ErrorMessage;
                                    return result;
                                }
                                // The document is marked printed only after a successful print,
                                // and only when IsFiscal is exactly 1 and a non-empty signature
                                // came back. In every other case the method returns without
                                // setting ErrorMessage.
                                if (printServerWebResult.IsFiscal == 1 && !string.IsNullOrEmpty(signResponse?.Signature))
                                {
                                    serverReq = new ServerRequestDto { Domain = "Hercules", Logic = "PrintForms", Operation = "UpdateTouchDocIsPrinted", Args = new object[] { printServerWebResult.DocID } };
                                    var printerResult = await _pylonObjPrintWebService.ServerRequest(serverReq);
                                    if (!printerResult.Success)
                                    {
                                        result.ErrorMessage = printerResult.ErrorMessage;
                                        return result;
                                    }
                                }
                            }
                            else
                            {
                                // Each device error is followed by a newline. For example, the
                                // errors "Paper out" and "Cover open" give "Paper out\nCover
                                // open\n".
                                foreach (var error in deviceManagerResponse.Errors)
                                {
                                    result.ErrorMessage += error + "\n";
                                }
                                return result;
                            }
                        }
                    }
                    else
                    {
                        using (var responseContent = response.Content)
                        {
                            // The body text becomes the message whatever its format, so a JSON or
                            // HTML error page is passed through unchanged.
                            result.ErrorMessage = await responseContent.ReadAsStringAsync();
                        }
                        return result;
                    }
                }
            }

            catch (HttpRequestException e)
            {

                // The exception message is inserted into the localized print-failure format.
                result.ErrorMessage = string.Format(StringResources.sPrintFail, e.Message);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Here the caller does not supply the document. The server builds it from the ID of the
        /// order currently held by the global data service, and that ID is read directly, so a
        /// current order must exist before this is called.
        /// </summary>
        public async Task<ResponseResult<bool>> PrintToFiscalPrinter(HttpClient httpClient, PrintServerWebResultDto printServerWebResult, CancellationToken cancellationToken)
        {
            var result = new ResponseResult<bool>();
            var orderEntryViewModel = _dataTransferService.GetCurrentOrderEntryViewModel();
            var serverReq = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "PrintTouchDocToFiscalSystem",
                Args = new object[] { orderEntryViewModel.ID }
            };

            // A server failure ends the method before any device call is made.
            var printDataResult = await _pylonPrintWebService.ServerRequest(serverReq);
            if (printDataResult.Success)
            {
                var data = printDataResult.Data;
                // The document type returned by the server supplies the channel, and its
                // FiscalSignChannel value is sent as the fiscal printer channel.
                short? fiscalPrinterChannel = data.PrintDocType.FiscalSignChannel;
                if (!fiscalPrinterChannel.HasValue)
                {
                    result.ErrorMessage = StringResources.sNotNullFiscalSignalChannel;
                    return result;
                }
                var printRequest = new PrintToFiscalPrinterRequestDto
                {
                    DataSet = data.Data,
                    FiscalPrinterChannel = fiscalPrinterChannel.Value,
                };
                try
                {
                    using (var printResponse = await httpClient.PostAsJsonAsync("/devicesmanager/web/api/FiscalPrinter/PrintToFiscal", printRequest, cancellationToken))
                    {
                        // A 200 response body is read, so errors the device service reports
                        // inside a successful response are surfaced here.
                        if (printResponse.StatusCode == HttpStatusCode.OK)
                        {
                            using (var responseContent = printResponse.Content)
                            {
                                var contenString = await responseContent.ReadAsStringAsync();
                                var deviceManagerResponse = JsonHelper.Deserialize<DeviceManagerResponseDto>(contenString);
                                // A successful reply needs no content; the method falls through
                                // and returns the result with no error set.
                                if (!deviceManagerResponse.Success)
                                {
                                    foreach (var error in deviceManagerResponse.Errors)
                                    {
                                        result.ErrorMessage += error + "\n";
                                    }
                                    return result;
                                }
                            }

                        }
                        else
                        {
                            using (var responseContent = printResponse.Content)
                            {
                                result.ErrorMessage = await responseContent.ReadAsStringAsync();
                            }
                            return result;
                        }
                    }
                }

                catch (HttpRequestException e)
                {
                    result.ErrorMessage = string.Format(StringResources.sPrintFail, e.Message);
                    return result;
                }
            }
            else
            {
                result.ErrorMessage = printDataResult.ErrorMessage;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Posts any request object to the device service's document print endpoint and is used by
        /// PrintFiscalSignature for its final print. Replies are mapped the same way as in the
        /// other methods: 200 with Success means no error, 200 without Success joins the device
        /// errors, other statuses use the body, and HttpRequestException uses the print-failure
        /// format.
        /// </summary>
        public async Task<ResponseResult<bool>> PrintDocument(HttpClient httpClient, PrintServerWebResultDto printServerWebResult, CancellationToken cancellationToken, object requestObj)
        {
            var result = new ResponseResult<bool>();
            try
            {
                // requestObj has the declared type object, and System.Text.Json serializes such a
                // value by its runtime type. All properties of a PrintDocumentRequestDto are
                // therefore sent, not an empty object.
                using (var response = await httpClient.PostAsJsonAsync("/devicesmanager/web/api/ReportItem/PrintDocument", requestObj, cancellationToken))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        using (var responseContent = response.Content)
                        {
                            var contenString = await responseContent.ReadAsStringAsync();
                            var deviceManagerResponse = JsonHelper.Deserialize<DeviceManagerResponseDto>(contenString);
                            if (!deviceManagerResponse.Success)
                            {
                                foreach (var error in deviceManagerResponse.Errors)
                                {
                                    result.ErrorMessage += error + "\n";
                                }
                                return result;
                            }
                        }
                    }
                    else
                    {
                        using (var responseContent = response.Content)
                        {
                            result.ErrorMessage = await responseContent.ReadAsStringAsync();
                        }
                        return result;
                    }
                }
            }

            catch (HttpRequestException e)
            {

                result.ErrorMessage = string.Format(StringResources.sPrintFail, e.Message);
                return result;
            }
            return result;
        }

    }
}
