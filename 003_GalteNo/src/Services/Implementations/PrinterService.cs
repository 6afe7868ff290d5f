/*
 * Sends printing through the device manager service and shows any resulting error with the
 * notification service. PrintDocument first checks that the current section in GlobalData has a
 * setup entry in the initial data and stops with an error if it does not. PrintPaso sends each
 * prep center in turn. Callers receive the ResponseResult after any error has already been shown.
 */
using GalteNo.Models.Extensions;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Services.Implementations
{
    public class PrinterService : IPrinterService
    {
        private IGlobalDataService _dataTransferService { get; set; }
        IDeviceManagerService _deviceManagerService { get; set; }
        private IMessageNotificationService _notificationService { get; set; }

        public PrinterService(IGlobalDataService dataTransferService, IDeviceManagerService deviceManagerService,
                              IMessageNotificationService notificationService)
        {
            _dataTransferService = dataTransferService;
            _deviceManagerService = deviceManagerService;
            _notificationService = notificationService;
        }



        public async Task<ResponseResult<bool>> PrintDocument(List<PrintServerWebResultDto> data, PrintEnumModel printEnum, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            ResponseResult<bool> result = new ResponseResult<bool>();
            // A missing section setup stops printing here, with the error shown, before anything
            // reaches the device manager.
            ResponseResult<SectionsSetupDto> sectionResult = GetSection();
            if (!sectionResult.Success)
            {
                result.ErrorMessage = sectionResult.ErrorMessage;
                await result.ShowErrorIfExists(_notificationService);
                return result;
            }
            var section = sectionResult.Data;
            ResponseResult<bool> printResult = await _deviceManagerService.SendDocumentForPrintAsync(data, printEnum, cancellationToken, showLoading);
            await printResult.ShowErrorIfExists(_notificationService);
            return printResult;
        }

        public async Task<ResponseResult<bool>> PrintPaso(List<PrepCentersResultDto> prepCenters, CancellationToken cancellationToken = default, bool showLoading = true)
        {
            ResponseResult<bool> result = new ResponseResult<bool>();

            // Every center is sent even if an earlier one failed, and each error is shown as it
            // happens, but only the last center's result is returned. Example: with three centers
            // where the second fails, one error toast appears and the third's result is returned.
            // An empty list returns a new result with no error.
            foreach (var item in prepCenters)
            {
                result = await _deviceManagerService.SendPrepCentersForPrintAsync(item, cancellationToken, showLoading);
                await result.ShowErrorIfExists(_notificationService);

            }

            return result;
        }

        private ResponseResult<SectionsSetupDto> GetSection()
        {
            ResponseResult<SectionsSetupDto> sectionResult = new ResponseResult<SectionsSetupDto>();
            var globalData = _dataTransferService.GetGlobalData();

            string sectionId = globalData.SectionId;
            // Takes the first setup whose SectionId equals the current section id using
            // case-sensitive string equality.
            SectionsSetupDto? section = globalData.InitialDataDto.SectionsSetupList.FirstOrDefault(x => x.SectionId.Equals(sectionId));
            if (section == null)
            {
                sectionResult.ErrorMessage = StringResources.sFailedToGetSEctionSEtup;
            }
            else
            {
                sectionResult.Data = section;
            }

            return sectionResult;
        }

    }
}
