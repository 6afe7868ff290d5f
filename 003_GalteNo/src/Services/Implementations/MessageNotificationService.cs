/*
 * Passes success, error and warning messages to the Blazorise toast service, each with a fixed
 * localized title from StringResources. Every method awaits the toast call, so a caller that
 * awaits it waits until the toast service returns.
 */
using Blazorise;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Services.Implementations
{

    public class MessageNotificationService : IMessageNotificationService
    {
        private readonly IToastService _notificationService;

        public MessageNotificationService(IToastService notificationService)
        {
            _notificationService = notificationService;
        }


        public async Task ShowSuccessMessage(string message)
        {
            await _notificationService.Success(message, StringResources.sSuccess);
        }

        public async Task ShowErrorMessage(string errorMessage)
        {
            await _notificationService.Error(errorMessage, StringResources.sError);
        }

        public async Task ShowWarningMessage(string message)
        {
            await _notificationService.Warning(message, StringResources.sWarning);
        }

    }
}
