/*
 * Signs the user in through the external authentication provider, then lets them in only when the
 * server's version matches this app's. On a match, the page loads the login settings, stores them
 * in the global data service and moves on to the loading screen. On a mismatch, the user is signed
 * out again. If the update server names a compatible build, the page downloads and installs it
 * while showing progress in its status text. Field validation must pass before any server call,
 * and each failure ends with a notification and no navigation.
 */
using Blazorise;
using GalteNo.Auth.Providers;
using GalteNo.Configurations;
using GalteNo.Models;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace GalteNo.Components.Pages
{
    /// <summary>
    /// Sign-in page: RedirectToLogin and Settings land here. A good sign-in checks the server
    /// version and hands the stored settings to the loading screen.
    /// </summary>
    [Route("/login")]
    public partial class Login
    {
        protected LoginViewModel _loginViewModel = new LoginViewModel();
        private CancellationTokenSource _cts = new();
        /// <summary>
        /// Must be assigned before LoginFormSubmit runs, which calls ValidateAll on it before
        /// anything else.
        /// </summary>
        private Validations fluentValidations;
        /// <summary>
        /// Status line for the update download; ServerVersionSupported sets it before and after
        /// installing.
        /// </summary>
        private string _statusText = string.Empty;

        [CascadingParameter]
        protected StateContainer State { get; set; } = null!;
        [Inject]
        protected ICustomNavigationManager Navigation { get; set; } = null!;
        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;
        [Inject]
        private ILoginSettingsService _loginSettingsService { get; set; } = null!;
        [Inject]
        private IVersioningService _versioningService { get; set; } = null!;
        [Inject]
        protected IMessageNotificationService NotificationService { get; set; } = null!;
        [Inject]
        protected IGlobalDataService DataTransferService { get; set; } = null!;

        private async Task LoginFormSubmit()
        {
            if (!await fluentValidations.ValidateAll())
            {
                return;
            }

            // The registered provider must be an ExternalAuthStateProvider; any other type makes
            // this cast throw InvalidCastException.
            var authStateProvider = (ExternalAuthStateProvider)AuthenticationStateProvider;
            var (state, error) = await authStateProvider.LogInAsync(new LoginModelDto(_loginViewModel.Username, _loginViewModel.Password));
            // The server's refusal comes back as text; no text and no user means no settings or
            // no cookie in the reply.
            if (!string.IsNullOrEmpty(error))
            {
                await NotificationService.ShowErrorMessage(StringResources.sUsernamePasswordError);
                return;
            }
            if (state.User.Identity?.IsAuthenticated != true)
            {
                await NotificationService.ShowErrorMessage(StringResources.sAuthenticationFailed);
                return;
            }

            // The version check comes after sign-in, so a mismatch signs the user out again before
            // any settings are fetched.
            if (!await ServerVersionSupported(authStateProvider))
            {
                return;
            }

            ResponseResult<LoginSettingsDto> settings = await _loginSettingsService.GetLoginSettingsAsync(_cts.Token);
            DataTransferService.SetTransferData(settings.Data);
            await Navigation.NavigateTo("/loadingScreen");
        }

        /// <summary>
        /// A server that speaks another version than this app can only be used after installing
        /// the app build the update server names for it; the user is signed out meanwhile.
        /// </summary>
        private async Task<bool> ServerVersionSupported(ExternalAuthStateProvider authStateProvider)
        {
            ResponseResult<string> serverVersion = await _versioningService.CheckAppServerVersion();
            // A missing or non-numeric version cannot be compared, so the session is ended rather
            // than kept.
            if (!int.TryParse(serverVersion.Data, out int appServerVersion))
            {
                authStateProvider.Logout();
                await NotificationService.ShowErrorMessage(StringResources.sErrorReadingVersion);
                return false;
            }
            // Only an exact match passes: with a compatibility constant of 5, a server answering 5
            // continues while 4 or 6 go to the update path.
            if (appServerVersion == Constants.ApplicationVersionCompatibility)
            {
                return true;
            }

            authStateProvider.Logout();
            // Starting from an empty result means a lookup that throws still leaves Data empty, so
            // it ends in the not-supported message below.
            ResponseResult<string> update = new();
            try
            {
                update = await _versioningService.NewerUpdateExists(appServerVersion, Constants.ApplicationVersionCompatibility, _cts.Token);
            }
            catch (Exception ex)
            {
                update.ErrorMessage = ex.Message;
            }
            if (string.IsNullOrEmpty(update.Data))
            {
                await NotificationService.ShowErrorMessage(StringResources.sErrorNotSupportedApplicationServerNumber);
                return false;
            }

            await NotificationService.ShowWarningMessage(StringResources.sNewUpdateAvailabile);
            // StateHasChanged renders the downloading text now, before the long download is
            // awaited.
            _statusText = StringResources.sDownloadingNewVersion;
            StateHasChanged();
            ResponseResult<bool> installed = await _versioningService.DownloadAndInstallCompatibleVersion(appServerVersion, Constants.ApplicationVersionCompatibility, update.Data, _cts.Token);
            _statusText = installed.Success ? StringResources.sThereIsNewUpdate : installed.ErrorMessage;
            // Even after a successful install the sign-in does not continue; the user is left with
            // the status text.
            return false;
        }

        private void DarkModeChanged(bool isDarkMode)
        {
            // StateContainerComponent stores the choice; the theme follows on the next start.
            State.IsDarkMode = isDarkMode;
        }

        private async Task SettingsClicked()
        {
            await Navigation.NavigateTo("/settings");
        }

        private async Task InformationClicked()
        {
            await Navigation.NavigateTo("/information");
        }
    }
}
