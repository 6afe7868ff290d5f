/*
 * Handles app updates on Android. CheckAppServerVersion asks the application server for its
 * version through the Pylon web service. NewerUpdateExists asks the update server's versions
 * endpoint which package file belongs to a server version and returns that file's id.
 * DownloadAndInstallCompatibleVersion fetches a named file from the downloads endpoint, writes it
 * to app data and hands it to the system package installer. Each method reports its outcome in a
 * ResponseResult, carrying either data or an error message. Both update-server base addresses are
 * read from configuration keys under UpdateServer.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Dtos.Versioning;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using System.Net;
using System.Text.Json;

namespace GalteNo.Platforms.Android.Services.Versioning
{
    public class VersioningService : IVersioningService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private IPylonWebService<string> _pylonWebService { get; set; }
        private const string _apiKey = "YOUR_API_KEY";
        private CancellationTokenSource _cts = new();
        private readonly Microsoft.Extensions.Configuration.IConfiguration _configuration;

        public VersioningService(IHttpClientFactory httpClientFactory, IPylonWebService<string> pylonWebService, Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            _httpClientFactory = httpClientFactory;
            _pylonWebService = pylonWebService;
            _configuration = configuration;
        }

        public async Task<ResponseResult<string>> CheckAppServerVersion()
        {
            // Requests the server version with an empty argument list. Any error is whatever
            // ServerRequest puts in its result.
            var appServerVersionRequestDto = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetAppServerVersion",
                Args = new object[] { }
            };

            return await _pylonWebService.ServerRequest(appServerVersionRequestDto, default, true, true, true);
        }

        public async Task<ResponseResult<string>> NewerUpdateExists(int appServerVersion, int appCompatibleServerVersion, CancellationToken cancellationToken = default)
        {
            ResponseResult<string> responseResult = new();

            // The named client gets the ApiKey header and the base address before the request. The
            // versions address must be present in configuration, because new Uri throws on null.
            var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
            httpClient.DefaultRequestHeaders.Add("ApiKey", _apiKey);

            var vtserverIpAddres = _configuration["UpdateServer:VersionsAddress"];
            httpClient.BaseAddress = new Uri(vtserverIpAddres);

            VersionInfoDto versionInfo = null;
            // The version number is a relative path. The base address therefore needs a trailing
            // slash, so that the number is appended instead of replacing the base's last segment.
            using (HttpResponseMessage response = await httpClient.GetAsync(appServerVersion.ToString(), cancellationToken))
            {
                if (response.IsSuccessStatusCode)
                {
                    using (HttpContent content = response.Content)
                    {
                        // A 204 No Content reply means nothing is listed, so Data stays null and
                        // no error is added.
                        if (response.StatusCode.Equals(HttpStatusCode.NoContent))
                        {
                            responseResult.Data = null;
                            return responseResult;
                        }

                        string serviceResponse = await content.ReadAsStringAsync();
                        versionInfo = JsonSerializer.Deserialize<VersionInfoDto>(serviceResponse);

                        // A listed version equal to the compatible version means no download is
                        // offered. For example, updFileVersion 7 with appCompatibleServerVersion 7
                        // returns null, while updFileVersion 8 returns the file id.
                        if (versionInfo.updFileVersion == appCompatibleServerVersion)
                        {
                            responseResult.Data = null;
                            return responseResult;
                        }
                    }
                }
                else 
                    responseResult.AddErrorMessage(response.Content.ToString());
            }

            // This line is reached in two cases. After a successful differing version it returns
            // updFileId. After a failed status versionInfo is still null, so Data is null and the
            // error is already set.
            responseResult.Data = versionInfo?.updFileId;

            return responseResult;
        }

        public async Task<ResponseResult<bool>> DownloadAndInstallCompatibleVersion(int appServerVersion, int appCompatibleServerVersion, string updateFileToDownload, CancellationToken cancellationToken = default)
        {
            ResponseResult<bool> responseResult = new();

            // Builds a client in the same way as NewerUpdateExists, but against the downloads
            // address and accepting any media type.
            var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
            httpClient.DefaultRequestHeaders.Add("ApiKey", _apiKey);
            httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("*/*"));

            var vtvserverIpAddress = _configuration["UpdateServer:DownloadsAddress"];
            httpClient.BaseAddress = new Uri(vtvserverIpAddress);

            // A null file name requests the base address itself.
            using (HttpResponseMessage versionResponse = await httpClient.GetAsync(updateFileToDownload ?? "", cancellationToken))
            {
                if (versionResponse.IsSuccessStatusCode)
                {
                    // The whole package is buffered in memory and written in one call. This
                    // overwrites any earlier file of the same name in the app data directory.
                    byte[] bytes = await versionResponse.Content.ReadAsByteArrayAsync();
                    using (MemoryStream stream = new(bytes))
                    {
                        string path = Microsoft.Maui.Storage.FileSystem.AppDataDirectory;
                        string name = "com.galtetra.mobile.apk";

                        File.WriteAllBytes(Path.Combine(path, name), bytes);
                    }
                }
                else
                {
                    // A failed status returns before any install attempt, with the status code in
                    // the error.
                    responseResult.AddErrorMessage($"Failed to download with status code: {versionResponse.StatusCode}");
                    return responseResult;
                }
            }

            try
            {
                // This path must match the one the file was written to above.
                Java.IO.File apkFile = new(Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "com.galtetra.mobile.apk"));

                Intent intent = new(Intent.ActionView);
                // The content URI comes from a FileProvider whose authority is the package name
                // plus ".provider". A provider with that authority covering the app data directory
                // must therefore be declared. If it is not, the call throws and the catch below
                // records the failure.
                global::Android.Net.Uri? uri = FileProvider.GetUriForFile(
                    Application.Context,
                    $"{Microsoft.Maui.ApplicationModel.AppInfo.PackageName}.provider",
                    apkFile);

                intent.SetDataAndType(uri, "application/vnd.android.package-archive");
                // NewTask is needed because the activity is started from the application context
                // rather than from an Activity. GrantReadUriPermission lets the installer read the
                // file through the content URI.
                intent.AddFlags(ActivityFlags.NewTask);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);

                // Reaching this point only means the installer was launched; the method does not
                // wait for the user to finish installing.
                Application.Context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // Any failure while building or launching the intent is returned as the exception
                // text instead of being thrown.
                responseResult.AddErrorMessage(e.ToString());
            }

            return responseResult;
        }
    }
}
