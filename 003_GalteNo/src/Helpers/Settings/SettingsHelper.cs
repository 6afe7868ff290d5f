/*
 * Logs out by navigating to the logout route and returns an already completed task.
 */
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Helpers.Settings
{
    public static class SettingsHelper
    {
        public static Task Logout(ICustomNavigationManager navManager)
        {
            navManager.NavigateTo("/logout");
            return Task.CompletedTask;
        }
    }
}
