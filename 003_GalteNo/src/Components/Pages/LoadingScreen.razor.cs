/*
 * Shows an animated logo while it fetches initial data for the signed-in station from a server,
 * then moves on to the sync page. During initialization it reads the login settings handed over
 * through the global data service, picks a light or dark animation class from stored preferences,
 * and sends one server request. A successful response is converted to a model, replaces what the
 * repository held, and is copied back as a DTO onto the shared global data. If the request fails,
 * or the result has no section IDs, the user is logged out instead. Rendering only wraps the fixed
 * logo markup in a centered section that carries the chosen animation class.
 */
using GalteNo.Auth.Providers;
using GalteNo.Models.Entities;
using GalteNo.Models.Extensions;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace GalteNo.Components.Pages
{
    [Authorize]
    [Route("/loadingScreen")]
    public class LoadingScreen : ComponentBase
    {
        /// <summary>
        /// Inserted verbatim as raw markup, so Blazor renders it as one block and does not diff
        /// anything inside it.
        /// </summary>
        private const string LogoMarkup =
            "<div class=\"section-logo-container\"><div class=\"gradient\"></div>\n            <div class=\"gradient-mini\"></div>\n            <div class=\"gradient-mini-2\"></div>\n            <figure class=\"section-logo\"><svg class=\"section-logo-svg\" width=\"146\" height=\"74\" viewBox=\"0 0 146 74\" fill=\"none\" xmlns=\"http://www.w3.org/2000/svg\"><path class=\"logo-path path-1\" fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M63.759 31.096L42.1794 9.5164C39.1366 6.47359 34.2032 6.47359 31.1604 9.5164L9.58081 31.096C6.538 34.1388 6.538 39.0722 9.58081 42.115L31.1604 63.6946C34.2032 66.7374 39.1366 66.7374 42.1794 63.6946L63.759 42.115C66.8018 39.0722 66.8018 34.1388 63.759 31.096ZM44.1829 7.51295C40.0336 3.36366 33.3063 3.36366 29.157 7.51294L7.57736 29.0926C3.42807 33.2418 3.42807 39.9692 7.57736 44.1185L29.157 65.6981C33.3063 69.8474 40.0336 69.8474 44.1829 65.6981L65.7625 44.1185C69.9118 39.9692 69.9118 33.2419 65.7625 29.0926L44.1829 7.51295Z\" fill=\"white\"></path>\n                    <path class=\"logo-path path-2\" fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M97.1213 31.096L75.5417 9.5164C72.4989 6.47359 67.5655 6.47359 64.5227 9.5164L42.9431 31.096C39.9003 34.1388 39.9003 39.0722 42.9431 42.115L64.5227 63.6946C67.5655 66.7374 72.4989 66.7374 75.5417 63.6946L97.1213 42.115C100.164 39.0722 100.164 34.1388 97.1213 31.096ZM77.5452 7.51295C73.3959 3.36366 66.6686 3.36366 62.5193 7.51294L40.9397 29.0926C36.7904 33.2418 36.7904 39.9692 40.9397 44.1185L62.5193 65.6981C66.6686 69.8474 73.3959 69.8474 77.5452 65.6981L99.1248 44.1185C103.274 39.9692 103.274 33.2419 99.1248 29.0926L77.5452 7.51295Z\" fill=\"white\"></path>\n                    <path class=\"logo-path path-3\" fill-rule=\"evenodd\" clip-rule=\"evenodd\" d=\"M135.659 31.096L114.08 9.5164C111.037 6.47359 106.104 6.47359 103.061 9.5164L81.4812 31.096C78.4384 34.1388 78.4384 39.0722 81.4812 42.115L103.061 63.6946C106.104 66.7374 111.037 66.7374 114.08 63.6946L135.659 42.115C138.702 39.0722 138.702 34.1388 135.659 31.096ZM116.083 7.51295C111.934 3.36366 105.207 3.36366 101.057 7.51294L79.4778 29.0926C75.3285 33.2418 75.3285 39.9692 79.4777 44.1185L101.057 65.6981C105.207 69.8474 111.934 69.8474 116.083 65.6981L137.663 44.1185C141.812 39.9692 141.812 33.2419 137.663 29.0926L116.083 7.51295Z\" fill=\"white\"></path></svg></figure>\n\n            <div class=\"text-logo\"><h2 class=\"primary\"><span class=\"strong\">CALNENIA</span><span class=\"light\">HOSPITALITY</span></h2>\n                <h2 class=\"ghost\"><span class=\"strong\">CALNENIA</span><span class=\"light\">HOSPITALITY</span></h2></div></div>";

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; } = null!;

        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;

        [Inject]
        protected IMessageNotificationService NotificationService { get; set; } = null!;

        [Inject]
        private IPylonWebService<InitialDataDto> _pylonWebService { get; set; } = null!;

        [Inject]
        private IRepository<InitialDataModel> _initialDataRepository { get; set; } = null!;

        [Inject]
        protected IGlobalDataService DataTransferService { get; set; } = null!;

        [Inject]
        private IServiceProvider _serviceProvider { get; set; } = null!;

        /// <summary>
        /// Starts as an empty model so the field is set before any response arrives, and it is
        /// replaced only when the request succeeds.
        /// </summary>
        protected InitialDataModel initialDataModel = new InitialDataModel();
        /// <summary>
        /// Empty until initialization picks a theme class, which the section's class attribute then
        /// reads on render.
        /// </summary>
        private string _animationClass = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            // The `as` cast yields null if the stored transfer data is not a LoginSettingsDto. Its
            // Company, Branch and StationName become the first three request arguments.
            LoginSettingsDto? param = DataTransferService.GetTransferData(true) as LoginSettingsDto;

            // Captured before the preference read and the server call, so the later delay accounts
            // for all the time spent on this page.
            DateTime beforeDateTime = DateTime.UtcNow;

            // A missing preference counts as false, so the light animation is the default.
            if (Preferences.Default.Get("IsDarkMode", false))
            {
                _animationClass = "animation--dark";
            }
            else
            {
                _animationClass = "animation--light";
            }

            string deviceId = string.Empty;
            // The device service is resolved only on Android, and other platforms send an empty
            // string as the fourth argument.
            if (DeviceInfo.Platform == DevicePlatform.Android)
                deviceId = _serviceProvider.GetRequiredService<IAndroidDeviceInfo>().GetDeviceID();

            // The order of Args is company, branch, station and then device ID.
            ServerRequestDto request = new ServerRequestDto
            {
                Domain = "Hercules",
                Logic = "PDAServer",
                Operation = "GetInitialData",
                Args = new[] { param.Company, param.Branch, param.StationName, deviceId}
            };

            // Only the Success flag of the response decides between continuing and logging out.
            ResponseResult<InitialDataDto> response = await _pylonWebService.ServerRequest(request, default(CancellationToken), false, true, false);

            if (response.Success)
            {
                initialDataModel = response.Data?.ToInitialDataModel();
                // Replaces the repository contents with the fresh model, so only the latest fetch
                // is kept.
                await _initialDataRepository.DeleteAllAndReInsertAsync(initialDataModel);
                GlobalData globalData = DataTransferService.GetGlobalData();
                // The model is converted back to a DTO so that other code reads the initial data
                // from the shared GlobalData object.
                globalData.InitialDataDto = initialDataModel.ToInitialDataDto();

                // A null list and an empty list are handled the same way, and the return skips the
                // minimum delay and the navigation.
                if(globalData.InitialDataDto.SectionIDList == null || globalData.InitialDataDto.SectionIDList.Count == 0)
                {
                    await NotificationService.ShowErrorMessage(StringResources.sFailedToGetSEctionSEtup);
                    ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
                    return;
                }

                DateTime afterDateTime = DateTime.UtcNow;
                // Keeps the screen up for at least 2800 ms. For example, if the request took 1200
                // ms, deltaTime is 1600 and the page waits 1600 ms more. If it took 3000 ms,
                // deltaTime is -200 and there is no wait.
                double deltaTime = 2800 - (afterDateTime - beforeDateTime).TotalMilliseconds;
                if (deltaTime > 0)
                {
                    await Task.Delay(Convert.ToInt32(deltaTime));
                }

                await Navigation.NavigateTo("/sync");
            }
            else
            {
                ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
            }

        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers 0 to 5 are fixed literals, so Blazor's diff can match the same
            // frames on every render.
            builder.OpenComponent<Blazorise.Div>(0);
            // Places the wrapper at 50% from the top and start, then translates it back by half
            // its size to center it.
            builder.AddComponentParameter(1, "Position", Blazorise.Position.Absolute.Top.Is50.Start.Is50.Translate.Middle);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(3, "section");
                // Reads the theme class set during initialization, so the logo animation matches
                // the stored dark-mode preference.
                content.AddAttribute(4, "Class", _animationClass);
                content.AddMarkupContent(5, LogoMarkup);
                content.CloseElement();
            }));
            builder.CloseComponent();
        }

    }
}
