/*
 * Keeps the user's sign-in state for the app as a JSON token in platform secure storage under the
 * key "userToken". GetAuthenticationStateAsync rebuilds a claims principal from that token on
 * every call, so every other member reads the state through it rather than caching it. LogInAsync
 * loads the first login settings row, encrypts the credentials and settings-derived extras, and
 * calls the login web service. On success it stores the new token before notifying listeners.
 * UpdateCookieAsync replaces the stored login result, and Logout deletes the token.
 */
using GalteNo.Cryptography;
using GalteNo.Models.Entities;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Maui.Storage;
using System.Security.Claims;
using System.Text.Json;

namespace GalteNo.Auth.Providers
{
    public class ExternalAuthStateProvider : AuthenticationStateProvider
    {
        private readonly ILoginWebService _pylonLoginWebService;
        private readonly IRepository<LoginSettingsModel> _loginSettingsRepository;

        public ExternalAuthStateProvider(ILoginWebService pylonLoginWebService, IRepository<LoginSettingsModel> loginSettingsRepository)
        {
            _pylonLoginWebService = pylonLoginWebService ?? throw new ArgumentNullException(nameof(pylonLoginWebService));
            _loginSettingsRepository = loginSettingsRepository ?? throw new ArgumentNullException(nameof(loginSettingsRepository));
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            try
            {
                // Any exception while reading or parsing the stored token lands in the catch below
                // and yields an anonymous state instead of propagating.
                string userToken = await SecureStorage.Default.GetAsync("userToken");
                UserTokenViewModel userTokenModel = new UserTokenViewModel(userToken);
                if (userTokenModel?.LoginResponse != null && userTokenModel?.Username != null)
                {

                    if (!string.IsNullOrEmpty(userTokenModel?.LoginResponse?.Result?.Cookie))
                    {
                        // The cookie travels as the UserData claim and the expiry as the
                        // Expiration claim, which GetCookieAsync and GetCookieExpiration read
                        // back. A non-empty authentication type is what makes IsAuthenticated
                        // true.
                        ClaimsIdentity identity = new ClaimsIdentity(new[] {
                            new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", userTokenModel.Username),
                            new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/userdata", userTokenModel.LoginResponse.Result.Cookie),
                            new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/expiration", userTokenModel.LoginResponse.Result.Expired.ToString())
                        }, "external authentication");

                        ClaimsPrincipal claimsPrincipal = new ClaimsPrincipal(identity);
                        AuthenticationState authenticationState = new AuthenticationState(claimsPrincipal);

                        return authenticationState;
                    }
                }
                // A principal with no identity counts as unauthenticated, so missing username,
                // response or cookie all end here.
                return new AuthenticationState(new ClaimsPrincipal());
            }
            catch (Exception ex)
            {
                Console.WriteLine("Request failed:" + ex.ToString());
            }

            return new AuthenticationState(new ClaimsPrincipal());
        }
        public async Task<Tuple<AuthenticationState, string>> LogInAsync(LoginModelDto model)
        {
            var result = await LoginWithExternalProviderAsync(model);
            // Listeners are notified even when login failed, so they re-read whatever state is
            // current.
            NotifyAuthenticationStateChanged(Task.FromResult(result.Item1));
            return result;
        }
        public async Task<AuthenticationState> UpdateCookieAsync(LoginResultResponseDto loginResponse)
        {
            string userToken = await SecureStorage.Default.GetAsync("userToken");
            UserTokenViewModel? userTokenModel = new UserTokenViewModel(userToken);
            // Only the Result part of the stored login response is replaced; the username and the
            // rest of the token are kept when it is re-serialized.
            userTokenModel.LoginResponse.Result = loginResponse;
            await SecureStorage.Default.SetAsync("userToken", userTokenModel.GetJson());

            return await GetAuthenticationStateAsync();
        }
        public async Task<string?> GetCookieAsync()
        {
            // Returns null when the state is anonymous, since that principal carries no claims.
            return (await GetAuthenticationStateAsync()).User.Claims.FirstOrDefault(x => x.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/userdata")?.Value;
        }
        public async Task<string?> GetCookieExpiration()
        {
            // The value is the text produced by Expired.ToString(), not a parsed date.
            return (await GetAuthenticationStateAsync()).User.Claims.FirstOrDefault(x => x.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/expiration")?.Value;
        }
        private async Task<Tuple<ServerResponseDto<LoginResultResponseDto?>, string>?> ValidateLoginAsync(LoginModelDto model)
        {
            // Only the first settings row is used; with none, null is returned and the caller
            // reports an empty error message.
            var settings = await _loginSettingsRepository.GetFirstOrDefaultAsync();
            if (settings == null)
            {
                return null;
            }

            var secureModel = new SecureLoginDto()
            {
                ApplicationName = settings.ApplicationName,
                Culture = "el-GR",
                DatabaseAlias = CryptoAsymmetric.Encrypt(settings.DatabaseAlias),
                Username = CryptoAsymmetric.Encrypt(model.Username),
                Password = CryptoAsymmetric.Encrypt(model.Password),
                Extras = CryptoAsymmetric.Encrypt(GetExtras(settings.Company, settings.Branch, settings.Warehouse))
            };

            var response = await _pylonLoginWebService.Login(secureModel, default, true);

            // Item2 carries the service's error text; an empty or null value is what the caller
            // treats as success.
            return new(response, response.Error);
        }
        private string GetExtras(string company, string branch, string warehouse)
        {
            var extras = new Dictionary<string, object>
            {
                ["Company"] = company,
                ["Branch"] = branch,
                ["Warehouse"] = warehouse,
                ["WorkDate"] = DateTime.Now.Date
            };

            return JsonSerializer.Serialize(extras);
        }
        private async Task<Tuple<AuthenticationState, string>> LoginWithExternalProviderAsync(LoginModelDto model)
        {
            var loginResponse = await ValidateLoginAsync(model);

            // A missing settings row or any error text leaves storage untouched and returns the
            // current state with that text.
            if (loginResponse == null || !string.IsNullOrEmpty(loginResponse.Item2))
            {
                return new(await GetAuthenticationStateAsync(), loginResponse?.Item2 ?? string.Empty);
            }

            UserTokenViewModel userTokenModel = new UserTokenViewModel(loginResponse.Item1, model.Username, model.Password);
            // Overwrites any previously stored token with one built from the response, username
            // and password.
            await SecureStorage.Default.SetAsync("userToken", userTokenModel.GetJson());

            return new(await GetAuthenticationStateAsync(), string.Empty);
        }
        public void Logout()
        {
            SecureStorage.Default.Remove("userToken");
            // The task is passed without awaiting; it reads storage after the removal, so
            // listeners get the anonymous state.
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }
    }
}
