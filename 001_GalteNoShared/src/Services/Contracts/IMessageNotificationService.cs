/*
 * Contract for asynchronously showing success, error and warning messages.
 */
namespace GalteNo.Shared.Services.Contracts
{
    public interface IMessageNotificationService
    {
         Task ShowSuccessMessage(string message);
         Task ShowErrorMessage(string errorMessage);
         Task ShowWarningMessage(string message);
    }
}
