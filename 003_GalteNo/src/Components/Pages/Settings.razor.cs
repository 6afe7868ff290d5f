/*
 * Loads the saved login settings into a form model when the page starts and picks a select-list
 * style class from the stored dark-mode preference. Data flows from the service as a DTO, is
 * converted to the bound model, edited in the form, then converted back to a DTO for saving.
 * Submitting validates, saves, shows a success notice and returns to the login page, while
 * cancelling returns without saving. One token source is shared by the load and save calls.
 */
using Blazorise;
using GalteNo.FormValidators;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using GalteNo.Models.Extensions;
using Microsoft.AspNetCore.Components;
using GalteNo.Models.Entities;


namespace GalteNo.Components.Pages
{
    [Route("/settings")]
    public partial class Settings
    {

        private readonly LoginSettingsValidator _loginSettingsValidator = new LoginSettingsValidator();
        protected LoginSettingsViewModel loginSettingsViewModel = new LoginSettingsViewModel();
        protected LoginSettingsModel _loginSettingsModel = new LoginSettingsModel();
        /// <summary>
        /// Passed to both the load and the save call.
        /// </summary>
        private CancellationTokenSource _cts = new();
        private string _selectListClass = string.Empty;

        #region Event handlers
        [Inject]
        protected ICustomNavigationManager Navigation { get; set; } = null!;
        [Inject]
        private ILoginSettingsService _loginSettingsService { get; set; } = null!;
        [Inject]
        protected IMessageNotificationService NotificationService { get; set; } = null!;
        private Validations fluentValidations;
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            
            ResponseResult<LoginSettingsDto> result = await _loginSettingsService.GetLoginSettingsAsync(_cts.Token);

            if (!result.Success)
            {
                // A failed load keeps the default empty model and also skips the theme choice
                // below, so _selectListClass stays empty.
                return;
            }
            // A successful result with null Data falls back to an empty model, since the form binds its
            // fields directly.
            _loginSettingsModel = result.Data?.ToLoginSettingModel() ?? new LoginSettingsModel();
            // Missing preference reads as false, which selects the light class.
            if (Preferences.Default.Get("IsDarkMode", false))
            {
                _selectListClass = "select-list--container__dark";
            }
            else
            {
                _selectListClass = "select-list--container__light";
            }
        }
        private async Task CancelClicked()
        {
           await Navigation.NavigateTo("/login");
        }
        private async Task SettingsFormSubmit()
        {
            // Nothing is saved unless every validation passes; a failed save shows no message and
            // leaves the user on the page.
            if (await fluentValidations.ValidateAll())
            {
                var result = await _loginSettingsService.SaveLoginSettingsAsync(_loginSettingsModel.ToLoginSettingDTO(), _cts.Token);
                if (result.Success)
                {
                    await NotificationService.ShowSuccessMessage(StringResources.sSettingSavedSuccessfully);
                    await Navigation.NavigateTo("/login");

                }

            }
        }
        #endregion

        /// <summary>
        /// Static, so one copy is shared by every page instance; keys are identifiers and values
        /// are display names.
        /// </summary>
        private static Dictionary<string, string> list = new Dictionary<string, string>
            {
                {"Hercules.Restaurant.Start", "Pylon Restaurant" },
                {"Hercules.Suite", "Pylon Suite" },
                {"Hercules.Hospitality", "Pylon Hospitality" },
                {"Hercules.Hospitality.Start","Pylon Hospitality Start" },
                {"Hercules.MyPylonHoReRe","My Pylon HoReRe" },
                {"Hercules.ERP","Pylon ERP" }
            };
        /// <summary>
        /// Deferred query: each enumeration builds new ApplicationName objects, Name from the key
        /// and Id from the value.
        /// </summary>
        private static IEnumerable<ApplicationName> ApplicationNameIndexes = list.Select(x => new ApplicationName
        {
            Name = x.Key,
            Id = x.Value
        });
        public class ApplicationName
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }
    }
}
