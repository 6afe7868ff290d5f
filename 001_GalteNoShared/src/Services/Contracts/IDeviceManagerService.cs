/*
 * Contract for device work: sending prep-center and document print jobs, listing EFT devices and
 * sending an EFT transaction, each result wrapped in ResponseResult.
 */
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalteNo.Shared.Services.Contracts
{
    public interface IDeviceManagerService
    {
        /// <summary>
        /// Every method defaults cancellation to none and showLoading to true.
        /// </summary>
        public Task<ResponseResult<bool>> SendPrepCentersForPrintAsync(PrepCentersResultDto prepCenters, CancellationToken cancellationToken = default, bool showLoading = true);
        public Task<ResponseResult<bool>> SendDocumentForPrintAsync(List<PrintServerWebResultDto> data, PrintEnumModel printEnum, CancellationToken cancellationToken = default, bool showLoading = true);
        Task<ResponseResult<List<EftPosDeviceDto>>> GetAvailableEftDevices(CancellationToken cancellationToken = default, bool showLoading = true);
        /// <summary>
        /// The transaction data is passed as a string-keyed dictionary of untyped values.
        /// </summary>
        Task<ResponseResult<EftTransResultDto>> SendTransactionToEftPos(Dictionary<string, object> dic, CancellationToken cancellationToken = default, bool showLoading = true);
    }
}
