using Blazorise.LoadingIndicator;
using GalteNo.Helpers.JsonConverters;
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using System.Text;

namespace GalteNo.Services.Implementations
{
    public class DeviceManagerService(IPylonWebService<object> pylonWebService, IGlobalDataService dataTransferService, IHttpClientFactory httpClientFactory, ILoadingIndicatorService ApplicationLoadingIndicatorService, IDeviceManagerPrinting printingHelper) : IDeviceManagerService
    {
        private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;
        /// <summary>
        /// In the shown code this client is used only to mark documents as printed after a
        /// successful print.
        /// </summary>
        private IPylonWebService<object> _pylonWebService { get; set; } = pylonWebService;
        private IGlobalDataService _dataTransferService { get; set; } = dataTransferService;
        private ILoadingIndicatorService _applicationLoadingIndicatorService { get; set; } = ApplicationLoadingIndicatorService;
        private IDeviceManagerPrinting _printingHelper { get; set; } = printingHelper;

        /// <summary>
        /// Builds an EftTransactionRequestDto from the loosely typed dictionary and posts it to the
        /// device manager; the result carries the terminal's EftTransResultDto in Data, or an error
        /// message.
        /// </summary>
        public async Task<ResponseResult<EftTransResultDto>> SendTransactionToEftPos(Dictionary<string, object> dic, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            var response = new ResponseResult<EftTransResultDto>();
            try
            {
                // The indicator is shown before any validation, so the finally block must hide it
                // even when the setup lookup fails and the method returns early.
                if (showLoading)
                    await _applicationLoadingIndicatorService.Show();

                var gd = _dataTransferService.GetGlobalData();


                var port = string.Empty;
                var ipaddress = string.Empty;
                // FirstOrDefault takes the first setup whose SectionId matches the current
                // section; later entries with the same id are ignored.
                var sectionSettings = gd.InitialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(gd.SectionId));
                if (sectionSettings == null)
                {
                    response.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return response;
                }

                if (!string.IsNullOrEmpty(sectionSettings.DeviceManagerIPAddress) && !string.IsNullOrEmpty(sectionSettings.DeviceManagerPort))
                {
                    ipaddress = sectionSettings.DeviceManagerIPAddress;
                    port = sectionSettings.DeviceManagerPort;
                    ipaddress = "http://" + ipaddress + ":" + port;
                }
                else
                {
                    response.ErrorMessage = StringResources.sFailedToGetIPAddress;
                    return response;
                }


                // The transaction call uses the "EFTHttpClient" named client, while the other
                // calls in this class use "CustomHttpClient".
                HttpClient httpClient = _httpClientFactory.CreateClient("EFTHttpClient");
                httpClient.BaseAddress = new Uri(ipaddress ?? "");
                var eftRequest = new EftTransactionRequestDto();
                // Keys absent from the dictionary leave the request fields at their defaults; a
                // value that is present but not convertible to int makes Convert.ToInt32 throw,
                // which ends in the catch below.
                if (dic.ContainsKey("EFTPosChannel"))
                {
                    eftRequest.EFTPosChannel = Convert.ToInt32(dic["EFTPosChannel"]);
                }
                if (dic.ContainsKey("RequestDict"))
                {
                    // The nested request dictionary is serialized to a JSON string and stored in
                    // DataSet, so the posted body carries it as an encoded string inside the outer
                    // JSON.
                    eftRequest.DataSet = JsonHelper.Serialize(dic["RequestDict"]);
                }
                if (dic.ContainsKey("EftTransType"))
                {
                    eftRequest.EftTransType = Convert.ToInt32(dic["EftTransType"]);
                }

                StringContent content = new StringContent(JsonConvert.SerializeObject(eftRequest), Encoding.UTF8, "application/json");



                var urlPath = "devicesmanager/web/api/EFTPos/PerformEftPosTransaction";
                using HttpResponseMessage httpResponse = await httpClient.PostAsync(urlPath, content, cancellationToken);

                // Only status 200 leads to parsing; any other status, including other 2xx codes,
                // puts the raw response body into ErrorMessage.
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    using HttpContent httpcontent = httpResponse.Content;
                    var jsonResult = await httpcontent.ReadAsStringAsync();
                    // If the body deserializes to null, reading Status or Data throws and the
                    // catch reports it.
                    var stateResp = JsonHelper.Deserialize<EftCalneniaDevManagerResponse>(jsonResult);
                    // A reply without the terminal's result reports the terminal's status message.
                    if (stateResp.Data is null)
                    {
                        response.ErrorMessage = stateResp.Status.ResultMessage;
                    }
                    // Data is assigned even when it is null, so in that case the caller gets a
                    // null Data together with the status message.
                    response.Data = stateResp.Data;
                }
                else
                {
                    using HttpContent httpcontent = httpResponse.Content;
                    response.ErrorMessage = await httpcontent.ReadAsStringAsync();
                }

            }
            catch (Exception ex)
            {
                // Any exception, including cancellation through the token, is returned as
                // sPrintFail formatted with the exception message instead of being rethrown.
                response.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return response;
            }
            finally
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Hide();
            }

            return response;
        }


        /// <summary>
        /// Queries the device manager for its EFT terminals, using the same section-setup address
        /// as transactions but the "CustomHttpClient" named client.
        /// </summary>
        public async Task<ResponseResult<List<EftPosDeviceDto>>> GetAvailableEftDevices(CancellationToken cancellationToken = default, bool showLoading = true)
        {
            var response = new ResponseResult<List<EftPosDeviceDto>>();
            try
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Show();

                var gd = _dataTransferService.GetGlobalData();


                var port = string.Empty;
                var ipaddress = string.Empty;
                var sectionSettings = gd.InitialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(gd.SectionId));
                if (sectionSettings == null)
                {
                    response.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return response;
                }

                if (!string.IsNullOrEmpty(sectionSettings.DeviceManagerIPAddress) && !string.IsNullOrEmpty(sectionSettings.DeviceManagerPort))
                {
                    ipaddress = sectionSettings.DeviceManagerIPAddress;
                    port = sectionSettings.DeviceManagerPort;
                    ipaddress = "http://" + ipaddress + ":" + port;
                }
                else
                {
                    response.ErrorMessage = StringResources.sFailedToGetIPAddress;
                    return response;
                }


                HttpClient httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
                httpClient.BaseAddress = new Uri(ipaddress ?? "");

                var urlPath = "devicesmanager/web/api/EFTPos/GetAvailableDevices";
                using HttpResponseMessage httpResponse = await httpClient.GetAsync(urlPath, cancellationToken);

                // As with transactions, any status other than 200 returns the response body text
                // as the error.
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    using HttpContent httpcontent = httpResponse.Content;
                    var jsonResult = await httpcontent.ReadAsStringAsync();

                    // The reply is an envelope; only its "Data" property is taken, turned back
                    // into a JSON string and deserialized as the device list, so other envelope
                    // fields are ignored.
                    JObject json = JObject.Parse(jsonResult);
                    var data = Convert.ToString(json["Data"]);
                    var resuls = JsonHelper.Deserialize<List<EftPosDeviceDto>>(data);

                    response.Data = resuls;
                }
                else
                {
                    using HttpContent httpcontent = httpResponse.Content;
                    response.ErrorMessage = await httpcontent.ReadAsStringAsync();
                }

            }
            catch (Exception ex)
            {
                response.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return response;
            }
            finally
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Hide();
            }

            return response;
        }
        

        /// <summary>
        /// Prints every document of one prep center on that prep center's own printer address and
        /// channel, in order, stopping at the first failure; documents printed before a failure
        /// stay printed.
        /// </summary>
        public async Task<ResponseResult<bool>> SendPrepCentersForPrintAsync(PrepCentersResultDto prepCenter, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            var response = new ResponseResult<bool>();
            try
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Show();
                // An early return here still runs the finally block, so the indicator shown just
                // above is hidden.
                if (prepCenter == null)
                {
                    response.ErrorMessage = StringResources.sCouldNotGetPrintingData;
                    return response;
                }

                //check settings
                var gd = _dataTransferService.GetGlobalData();

                var port = string.Empty;
                var ipaddress = string.Empty;
                // The section setup must exist even though its device manager address is not used
                // in this method; without it the method fails before printing anything.
                var sectionSettings = gd.InitialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(gd.SectionId));
                if (sectionSettings == null)
                {
                    response.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return response;
                }

                if (!string.IsNullOrEmpty(prepCenter.PrinterAddress))
                {
                    var addressArray = prepCenter.PrinterAddress.Split(':');
                    ipaddress = addressArray[0];
                    port = addressArray[1];
                    ipaddress = "http://" + ipaddress + ":" + port;
                }
                else
                {
                    response.ErrorMessage = StringResources.sFailedToGetIPAddress;
                    return response;
                }

                HttpClient httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
                httpClient.BaseAddress = new Uri(ipaddress ?? "");
                foreach (PrintServerWebResultDto pdata in prepCenter.DocsToPrint)
                {
                    var request = new PrintDocumentRequestDto
                    {
                        PrinterChannel = prepCenter.Channel,
                        ReportBytes = pdata.Stream,
                        PrintFiscalData = pdata.FiscalDataForWeb?.FiscalData,
                        FileName = pdata.Filename
                    };

                    // Every document in the batch goes to the prep center's Channel, and the
                    // helper gets both the raw document and the request built from it.
                    var resp = await _printingHelper.PrintDocument(httpClient, pdata, cancellationToken, request);
                    if (!resp.Success)
                    {
                        response.ErrorMessage = resp.ErrorMessage;
                        return response;
                    }
                }

                // On success the response is returned without setting Data or ErrorMessage.
                return response;
            }
            catch (Exception ex)
            {
                response.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return response;
            }
            finally
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Hide();
            }
        }

        /// <summary>
        /// Prints a list of documents through the section's device manager: it picks one printer
        /// channel from the document kind, then handles each document by its authentication mode.
        /// </summary>
        public async Task<ResponseResult<bool>> SendDocumentForPrintAsync(List<PrintServerWebResultDto> data, PrintEnumModel printEnum, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            var response = new ResponseResult<bool>();
            try
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Show();
                if (data == null)
                {
                    response.ErrorMessage = StringResources.sCouldNotGetPrintingData;
                    return response;
                }

                //check settings
                var gd = _dataTransferService.GetGlobalData();
                var sectionSettings = gd.InitialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(gd.SectionId));
                if (sectionSettings == null)
                {
                    response.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return response;
                }

                string ipAddress = string.Empty;
                string port = string.Empty;
                if (!string.IsNullOrEmpty(sectionSettings.DeviceManagerIPAddress) && !string.IsNullOrEmpty(sectionSettings.DeviceManagerPort))
                {
                    ipAddress = sectionSettings.DeviceManagerIPAddress;
                    port = sectionSettings.DeviceManagerPort;
                    ipAddress = "http://" + ipAddress + ":" + port;
                }
                else
                {
                    response.ErrorMessage = StringResources.sFailedToGetIPAddress;
                    return response;
                }

                // Each print kind maps to its own channel in the section setup, so
                // PrintEnumModel.Order uses OrderChannel; any value not listed falls back to
                // UnofChannel.
                short? channel;
                if (printEnum == PrintEnumModel.Receipt)
                {
                    channel = sectionSettings.ReceiptChannel;
                }
                else if (printEnum == PrintEnumModel.ReturnReceipt)
                {
                    channel = sectionSettings.ReturnReceiptChannel;
                }
                else if (printEnum == PrintEnumModel.Order)
                {
                    channel = sectionSettings.OrderChannel;
                }
                else if (printEnum == PrintEnumModel.ReturnOrder)
                {
                    channel = sectionSettings.ReturnOrderChannel;
                }
                else if (printEnum == PrintEnumModel.SelfCons)
                {
                    channel = sectionSettings.SelfConsChannel;
                }
                else if (printEnum == PrintEnumModel.ReturnSelfCons)
                {
                    channel = sectionSettings.ReturnSelfConsChannel;
                }
                else
                {
                    channel = sectionSettings.UnofChannel;
                }

                // An unset channel stops the whole list before any HTTP client is created.
                if (!channel.HasValue)
                {
                    response.ErrorMessage = StringResources.sChannelNotSetError;
                    return response;
                }

                HttpClient httpClient = _httpClientFactory.CreateClient("CustomHttpClient");

                httpClient.BaseAddress = new Uri(ipAddress ?? "");
                // Documents are processed in list order and the loop returns at the first failure,
                // so earlier documents may already be printed and marked on the server.
                foreach (PrintServerWebResultDto dataToPrint in data)
                {
                    if (string.IsNullOrEmpty(ipAddress))
                    {
                        response.ErrorMessage = StringResources.sCouldNotGetAdressOrPrinter;
                        return response;
                    }

                    // None and EIP documents are printed as ordinary reports with their fiscal
                    // data attached; fiscal-signature and fiscal-printer documents use their own
                    // helper calls; a mode matching none of these branches is passed over without
                    // any output.
                    if (dataToPrint.AuthenticationMode == AuthModeEnum.None || dataToPrint.AuthenticationMode == AuthModeEnum.EIP)
                    {
                        var request = new PrintDocumentRequestDto
                        {
                            PrinterChannel = channel,
                            ReportBytes = dataToPrint.Stream,
                            PrintFiscalData = dataToPrint.FiscalDataForWeb?.FiscalData,
                            FileName = dataToPrint.Filename
                        };
                        var resp = await _printingHelper.PrintDocument(httpClient, dataToPrint, cancellationToken, request);
                        if (!resp.Success)
                        {
                            response.ErrorMessage = resp.ErrorMessage;
                            return response;
                        }

                        // This branch runs only for None or EIP, so the test skips the server
                        // update just for EIP documents that have no EIP UID and whose
                        // PrintOffline is not true; a null PrintOffline converts to false. Traced:
                        // None is marked; EIP with UID "A1" is marked; EIP with an empty UID and
                        // PrintOffline false is skipped.
                        if (dataToPrint.AuthenticationMode != AuthModeEnum.None
                            && !(dataToPrint.AuthenticationMode == AuthModeEnum.EIP && !string.IsNullOrEmpty(dataToPrint.FiscalDataForWeb?.FiscalData?.EIPResult?.UID))
                            && !Convert.ToBoolean(dataToPrint.FiscalDataForWeb?.FiscalData?.EIPResult?.PrintOffline))
                        {
                            continue;
                        }

                        // Asks the server to flag this DocID as printed; the same request follows
                        // fiscal-printer output further down.
                        var serverRequest = new Shared.Dtos.Server.ServerRequestDto
                        {
                            Domain = "Hercules",
                            Logic = "PrintForms",
                            Operation = "UpdateTouchDocIsPrinted",
                            Args = [dataToPrint.DocID]
                        };

                        //update doc as printed
                        var upresp = await _pylonWebService.ServerRequest(serverRequest, default, true, true);
                        if (!upresp.Success)
                        {
                            response.ErrorMessage = upresp.ErrorMessage;
                            return response;
                        }
                    }
                    else if (dataToPrint.AuthenticationMode == AuthModeEnum.FiscalSignature)
                    {
                        // Fiscal-signature documents receive the chosen channel but are not marked
                        // as printed here; success moves straight to the next document.
                        var resp = await _printingHelper.PrintFiscalSignature(httpClient, dataToPrint, channel, cancellationToken);
                        if (resp.Success)
                        {
                            continue;
                        }
                        else
                        {
                            response.ErrorMessage = resp.ErrorMessage;
                            return response;
                        }
                    }
                    else if (dataToPrint.AuthenticationMode == AuthModeEnum.FiscalPrinter)
                    {
                        // Fiscal-printer output is sent without the chosen channel, unlike the
                        // other modes, and is then marked as printed.
                        var resp = await _printingHelper.PrintToFiscalPrinter(httpClient, dataToPrint, cancellationToken);
                        if (!resp.Success)
                        {
                            response.ErrorMessage = resp.ErrorMessage;
                            return response;
                        }

                        var serverRequest = new Shared.Dtos.Server.ServerRequestDto
                        {
                            Domain = "Hercules",
                            Logic = "PrintForms",
                            Operation = "UpdateTouchDocIsPrinted",
                            Args = [dataToPrint.DocID]
                        };

                        //update doc as printed
                        var upresp = await _pylonWebService.ServerRequest(serverRequest, default, true, true);
                        if (!upresp.Success)
                        {
                            response.ErrorMessage = upresp.ErrorMessage;
                            return response;
                        }
                    }
                }

                return response;
            }
            catch (Exception ex)
            {
                // Exceptions from the helper or from the server update also end here, so the
                // caller only ever gets a ResponseResult and never an exception.
                response.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return response;
            }
            finally
            {
                if (showLoading)
                    await _applicationLoadingIndicatorService.Hide();
            }
        }
    }
}
