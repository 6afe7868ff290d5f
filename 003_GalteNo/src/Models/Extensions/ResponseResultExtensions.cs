/*
 * Adds two ShowErrorIfExists overloads that pass a response's error message to the notification
 * service. One overload takes a pending task and the other a result already in hand.
 */
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Models.Extensions
{
    public static class ResponseResultExtensions
    {
        public static async Task<ResponseResult<T>> ShowErrorIfExists<T>(
            this Task<ResponseResult<T>> responseResult, IMessageNotificationService messageNotificationService)
        {
            // The task is awaited up to three times. Once it has completed, each await returns the
            // same result, so the request behind it runs only once. The result is returned whether
            // or not an error was shown, so the call can be chained onto a request.
            if (!string.IsNullOrEmpty((await responseResult).ErrorMessage))
                await messageNotificationService.ShowErrorMessage((await responseResult).ErrorMessage ?? "");

            return await responseResult;
        }

        public static async Task ShowErrorIfExists<T>(
            this ResponseResult<T> responseResult, IMessageNotificationService messageNotificationService)
        {
            if (!string.IsNullOrEmpty(responseResult.ErrorMessage))
                await messageNotificationService.ShowErrorMessage(responseResult.ErrorMessage ?? "");
        }
    }
}
