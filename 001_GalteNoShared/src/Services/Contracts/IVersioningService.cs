/*
 * Declares an application-server version check, a newer-update check and a download-and-install
 * step, the last two taking server and compatible-server version numbers with optional
 * cancellation.
 */
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts;

public interface IVersioningService
{
    Task<ResponseResult<string>> CheckAppServerVersion();
    Task<ResponseResult<string>> NewerUpdateExists(int appServerVersion, int appCompatibleServerVersion, CancellationToken cancellationToken = default);

    Task<ResponseResult<bool>> DownloadAndInstallCompatibleVersion(
        int appServerVersion,
        int appCompatibleServerVersion,
        string updateFileToDownload,
        CancellationToken cancellationToken = default);
}
