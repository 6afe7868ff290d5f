/*
 * Declares one generic server call that returns a ResponseResult of T, taking a request plus an
 * optional cancellation token and three defaulted flags.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts;

public interface IPylonWebService<T>
{
    /// <summary>
    /// Callers who omit the flags get showLoading and automaticallyShowError as true and
    /// ignoreApplicationServerVersion as false.
    /// </summary>
    Task<ResponseResult<T>> ServerRequest(
        ServerRequestDto request,
        CancellationToken cancellationToken = default,
        bool showLoading = true,
        bool automaticallyShowError = true,
        bool ignoreApplicationServerVersion = false);
}
