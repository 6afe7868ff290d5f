/*
 * Posts login credentials as JSON to a server whose host and port come from the stored login
 * settings, then builds a ServerResponseDto from the reply. The reply has two layers: the outer
 * response is deserialized first and, when it has no error code, its ServerResult string is
 * deserialized again into LoginResultResponseDto. When requested, the loading indicator is shown
 * before the request and hidden in finally on every exit after that point.
 */
using GalteNo.Helpers.JsonConverters;
using GalteNo.Models.Entities;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models.Contracts;
using GalteNo.Shared.Services.Contracts;
using Newtonsoft.Json;
using System.Text;


namespace GalteNo.Services.Implementations
{
    public class PylonLoginWebService : ILoginWebService
    {
        private readonly IHttpClientFactory _httpClientFactory;

        private readonly IRepository<LoginSettingsModel> _loginSettingsRepository;
        private Blazorise.LoadingIndicator.ILoadingIndicatorService _applicationLoadingIndicatorService { get; set; }


        public PylonLoginWebService(IHttpClientFactory httpClientFactory, IRepository<LoginSettingsModel> loginSettingsRepository, Blazorise.LoadingIndicator.ILoadingIndicatorService ApplicationLoadingIndicatorService)
        {
            _httpClientFactory = httpClientFactory;
            _loginSettingsRepository = loginSettingsRepository ?? throw new ArgumentNullException(nameof(loginSettingsRepository));
            _applicationLoadingIndicatorService = ApplicationLoadingIndicatorService;

        }

        /// <summary>
        /// Returns null when no login settings are stored, and also when the outer reply
        /// deserializes to null.
        /// </summary>
        public async Task<ServerResponseDto<LoginResultResponseDto>?> Login(ILoginModel loginModel, CancellationToken cancellationToken = default, bool showLoading = false)
        {

            bool success = false;
            // The cast gives null for any other ILoginModel type, and LoginArgsDictionary then
            // fills every value with null through its null-conditional reads.
            var secureLogin = loginModel as SecureLoginDto;
            var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");
            var dict = await _loginSettingsRepository.GetFirstOrDefaultAsync();
            if (dict == null)
            {
                return null;
            }
            ServerResponseDto<LoginResultResponseDto> serverResponse = new();
            // The stored IpAddress and Port form an http base address, so the post goes to
            // hercjson/secureloginculture on that host.
            httpClient.BaseAddress = new Uri($"http://{dict.IpAddress}:{dict.Port}");

            var dictionaryClaim = LoginArgsDictionary(secureLogin!);
            StringContent body = new StringContent(JsonConvert.SerializeObject(dictionaryClaim), Encoding.UTF8, "application/json");
            try
            {
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Show();
                }

                using (HttpResponseMessage response = await httpClient.PostAsync("hercjson/secureloginculture", body, cancellationToken))
                {
                    success = response.IsSuccessStatusCode;
                    var statusCode = response.StatusCode;
                    using (HttpContent content = response.Content)
                    {
                        string resultContent = await content.ReadAsStringAsync();


                        // A non-success status puts the raw body text into Error and leaves Result
                        // unset.
                        if (!success)
                        {
                            serverResponse.Error = resultContent ?? "";
                            return serverResponse;
                        }
                        serverResponse = JsonHelper.Deserialize<ServerResponseDto<LoginResultResponseDto>>(resultContent);
                        // A server error code that arrives with a success status returns the outer
                        // object as it is, with Error set to an empty string if the server sent
                        // none.
                        if (!string.IsNullOrEmpty(serverResponse?.ErrorCode))
                        {

                            serverResponse.Error = serverResponse.Error ?? "";
                            return serverResponse;
                        }
                        if (serverResponse != null)
                        {
                            // ServerResult holds JSON text, so it is parsed a second time to get
                            // the login result.
                            serverResponse.Result = JsonHelper.Deserialize<LoginResultResponseDto>(serverResponse.ServerResult);
                            return serverResponse;
                        }
                    }
                }
            }
            catch (HttpRequestException ex)
            {
                serverResponse.Error = ex.Message;
                return serverResponse;
            }
            finally
            {
                if (showLoading)
                {
                    await _applicationLoadingIndicatorService.Hide();
                }
            }

            // Reached only when the outer body deserialized to null.
            return null;
        }

        /// <summary>
        /// Keys are the lower-case field names the server expects in the request body; the password
        /// is sent as given.
        /// </summary>
        public Dictionary<string, object> LoginArgsDictionary(SecureLoginDto secureLogin)
        {
            return new Dictionary<string, object>
            {
                ["applicationname"] = secureLogin?.ApplicationName,
                ["databasealias"] = secureLogin?.DatabaseAlias,
                ["username"] = secureLogin?.Username,
                ["password"] = secureLogin?.Password,
                ["extras"] = secureLogin?.Extras
            };
        }

    }
}
