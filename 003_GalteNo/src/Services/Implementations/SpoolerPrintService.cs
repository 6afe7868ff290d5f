/*
 * Sends print jobs to a spooler over HTTP with one POST per document. Each body is JSON whose
 * "args" value is itself a JSON string holding the printer name and the document bytes in Base64.
 * Both methods check their input and that the current section from GlobalData has a setup entry,
 * then loop over the documents and stop at the first failed post, returning its error in the
 * ResponseResult. Exceptions become a formatted print-failure message, and when showLoading is
 * true the loading indicator is shown at the start and hidden in finally on every return.
 */
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Newtonsoft.Json;
using System.Text;
namespace GalteNo.Services.Implementations
{
    public class SpoolerPrintService : ISpoolerPrintService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private IGlobalDataService _dataTransferService { get; set; }
        private Blazorise.LoadingIndicator.ILoadingIndicatorService _applicationLoadingIndicatorService { get; set; }

        public SpoolerPrintService(IRepository<Models.Entities.InitialDataModel> initialDataRepository, IGlobalDataService dataTransferService, IHttpClientFactory httpClientFactory, Blazorise.LoadingIndicator.ILoadingIndicatorService ApplicationLoadingIndicatorService)
        {
            _dataTransferService = dataTransferService;
            _httpClientFactory = httpClientFactory;
            _applicationLoadingIndicatorService = ApplicationLoadingIndicatorService;
        }
        /// <summary>
        /// The spooler address and printer name come from the prep center itself, and every
        /// document in DocsToPrint goes to that one printer.
        /// </summary>
        public async Task<ResponseResult<bool>> SendPrepCentersForPrintAsync(PrepCentersResultDto prepCenter, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            ResponseResult<bool> result = new ResponseResult<bool>();
            try
            {
                // The indicator is shown before the input checks, so finally also hides it after
                // the early returns below.
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Show();
                }
                if (prepCenter == null)
                {
                    result.ErrorMessage = StringResources.sCouldNotGetPrintingData;
                    return result;
                }
                GlobalData globalData = _dataTransferService.GetGlobalData();
                var initialDataDto = globalData.InitialDataDto;
                string sectionId = globalData.SectionId;
                // If no setup matches the current section, the method returns before any HTTP
                // call.
                SectionsSetupDto currentSection = initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionId));
                if (currentSection == null)
                {
                    result.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return result;
                }
                string spoolerAddress = string.Empty;
                string spoolerPrinterName = string.Empty;
                spoolerAddress = prepCenter.PrinterAddress;
                spoolerPrinterName = prepCenter.PrinterName;
                var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
                // PrinterAddress must be an absolute URI; the relative path spooljson/Print is
                // resolved against it. A value the Uri constructor rejects throws, and the outer
                // catch turns that into the print-failure message.
                httpClient.BaseAddress = new Uri(spoolerAddress ?? "");
                foreach (var docToPrint in prepCenter.DocsToPrint)
                {
                    // The check sits inside the loop, so an empty DocsToPrint skips it and returns
                    // a result with no error.
                    if (string.IsNullOrEmpty(spoolerAddress) || string.IsNullOrEmpty(spoolerPrinterName))
                    {
                        result.ErrorMessage = StringResources.sCouldNotGetAdressOrPrinter;
                        return result;
                    }
                    var data = new Dictionary<string, object>();
                    var dictionaryPrint = new Dictionary<string, object>();
                    // The inner dictionary is serialized to a string first and then wrapped, so
                    // the outer JSON carries escaped JSON text. For example, printer P1 and bytes
                    // 0, 1, 2 give {"args":"{\"PRINTERNAME\":\"P1\",\"PRINTERDATA\":\"AAEC\"}"}.
                    dictionaryPrint["PRINTERNAME"] = spoolerPrinterName;
                    dictionaryPrint["PRINTERDATA"] = Convert.ToBase64String(docToPrint.Stream);
                    // These settings only affect how dates are written; the dictionaries here hold
                    // only strings.
                    var serializerSettings = new JsonSerializerSettings
                    {
                        DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                        Culture = System.Globalization.CultureInfo.InvariantCulture,
                        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
                    };
                    data["args"] = JsonConvert.SerializeObject(dictionaryPrint, serializerSettings);
                    StringContent body = new StringContent(JsonConvert.SerializeObject(data, serializerSettings), Encoding.UTF8, "application/json");
                    try
                    {
                        using (HttpResponseMessage response = await httpClient.PostAsync("spooljson/Print", body, cancellationToken))
                        {
                            bool success = response.IsSuccessStatusCode;
                            // Only status 200 counts as success, so another 2xx status such as 204
                            // is also reported with its body as the error.
                            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                            {
                                using (HttpContent content = response.Content)
                                {
                                    // The spooler's response body becomes the error message, and
                                    // the remaining documents are not sent.
                                    result.ErrorMessage = await content.ReadAsStringAsync();
                                    return result;
                                }
                            }
                        }
                    }
                    catch (HttpRequestException ex)
                    {
                        // A transport failure on one document stops the loop, using the same
                        // sPrintFail format as the outer catch.
                        result.ErrorMessage = result.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                        return result;
                    }
                }
                // Reached only after every document got a 200, so the result carries no error.
                return result;
            }
            catch (Exception ex)
            {
                // Catches everything not caught above, such as a base address the Uri constructor
                // rejects or a null Stream passed to Base64 conversion.
                result.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return result;
            }
            finally
            {
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Hide();
                }
            }
        }
        /// <summary>
        /// Uses the same two-level JSON body, the 200-only success rule and the
        /// stop-at-first-failure loop as SendPrepCentersForPrintAsync, but takes a list of
        /// PrintServerWebResultDto.
        /// </summary>
        public async Task<ResponseResult<bool>> SendDocumentForPrintAsync(List<PrintServerWebResultDto> data, PrintEnumModel printEnum, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            ResponseResult<bool> result = new ResponseResult<bool>();
            try
            {
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Show();
                }
                // A null list is reported as missing print data, and finally still hides the
                // indicator.
                if (data == null)
                {
                    result.ErrorMessage = StringResources.sCouldNotGetPrintingData;
                    return result;
                }
                GlobalData globalData = _dataTransferService.GetGlobalData();
                var initialDataDto = globalData.InitialDataDto;
                string sectionId = globalData.SectionId;
                var sectionSetup = initialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionId));
                if (sectionSetup == null)
                {
                    result.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
                    return result;
                }
                string spoolerAddress = string.Empty;
                string spoolerPrinterName = string.Empty;
                var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
                httpClient.BaseAddress = new Uri(spoolerAddress ?? "");
                foreach (var docToPrint in data)
                {
                    // The check sits inside the loop, so an empty list skips it and returns a
                    // result with no error.
                    if (string.IsNullOrEmpty(spoolerAddress) || string.IsNullOrEmpty(spoolerPrinterName))
                    {
                        result.ErrorMessage = StringResources.sCouldNotGetAdressOrPrinter;
                        return result;
                    }
                    var dictionaryPrint = new Dictionary<string, object>();
                    var dictionaryData = new Dictionary<string, object>();
                    dictionaryData["PRINTERNAME"] = spoolerPrinterName;
                    dictionaryData["PRINTERDATA"] = Convert.ToBase64String(docToPrint.Stream);
                    var serializerSettings = new JsonSerializerSettings
                    {
                        DateFormatHandling = DateFormatHandling.MicrosoftDateFormat,
                        Culture = System.Globalization.CultureInfo.InvariantCulture,
                        DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind
                    };
                    // Same nesting as the prep center path: the printer name and Base64 data are
                    // serialized to a string stored under "args".
                    dictionaryPrint["args"] = JsonConvert.SerializeObject(dictionaryData, serializerSettings);
                    StringContent body = new StringContent(JsonConvert.SerializeObject(dictionaryPrint, serializerSettings), Encoding.UTF8, "application/json");
                    try
                    {
                        using (HttpResponseMessage response = await httpClient.PostAsync("spooljson/Print", body, cancellationToken))
                        {
                            bool success = response.IsSuccessStatusCode;
                            // As above, any status other than 200 returns the response body as the
                            // error and skips the remaining documents.
                            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                            {
                                using (HttpContent content = response.Content)
                                {
                                    result.ErrorMessage = await content.ReadAsStringAsync();
                                    return result;
                                }
                            }
                        }
                    }
                    catch (HttpRequestException ex)
                    {
                        result.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                        return result;
                    }
                }
                // Reached only when every document was accepted with a 200.
                return result;
            }
            catch (Exception ex)
            {
                // Non-HTTP exceptions end up here with the same sPrintFail message format.
                result.ErrorMessage = string.Format(StringResources.sPrintFail, ex.Message);
                return result;
            }
            finally
            {
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Hide();
                }
            }
        }
    }
}
