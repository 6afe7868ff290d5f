/*
 * Contract for printing documents of a given PrintEnumModel kind and for printing a list of
 * prep-center results; both answer with ResponseResult<bool>.
 */
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts
{
    public interface IPrinterService
    {
        Task<ResponseResult<bool>> PrintDocument(List<PrintServerWebResultDto> data,
            PrintEnumModel printEnum,
            CancellationToken cancellationToken = default, bool showLoading = true);

        Task<ResponseResult<bool>>
                PrintPaso(List<PrepCentersResultDto> prepCenters, CancellationToken cancellationToken = default, bool showLoading = true);
    }
}
