/*
 * Contract for sending a document list with its PrintEnumModel kind, or one prep-center result,
 * for printing; both return ResponseResult<bool>.
 */
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts
{
    public interface ISpoolerPrintService
    {
        public Task<ResponseResult<bool>> SendDocumentForPrintAsync(List<PrintServerWebResultDto> data, PrintEnumModel printEnum, CancellationToken cancellationToken = default, bool showLoading = true);

        /// <summary>
        /// Unlike IPrinterService.PrintPaso, this takes one PrepCentersResultDto, not a list.
        /// </summary>
        public Task<ResponseResult<bool>> SendPrepCentersForPrintAsync(PrepCentersResultDto prepCenters, CancellationToken cancellationToken = default, bool showLoading = true);
    }
}
