/*
 * Contract for three print routes that use a caller-supplied HttpClient and
 * PrintServerWebResultDto, each answering with ResponseResult<bool>.
 */
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Models;
using System.Threading.Tasks;

namespace GalteNo.Shared.Services.Contracts
{
    public interface IDeviceManagerPrinting
    {
        /// <summary>
        /// Only the fiscal signature route takes a channel, and that channel may be null.
        /// </summary>
        Task<ResponseResult<bool>> PrintFiscalSignature(System.Net.Http.HttpClient httpClient, PrintServerWebResultDto printServerWebResult, short? channel, CancellationToken cancellationToken);

        Task<ResponseResult<bool>> PrintToFiscalPrinter(System.Net.Http.HttpClient httpClient, PrintServerWebResultDto printServerWebResult, CancellationToken cancellationToken);

        /// <summary>
        /// The extra request object is untyped.
        /// </summary>
        Task<ResponseResult<bool>> PrintDocument(System.Net.Http.HttpClient httpClient, PrintServerWebResultDto printServerWebResult, CancellationToken cancellationToken, object requestObj);
    }
}
