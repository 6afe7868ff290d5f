/*
 * Relays payment results to subscribers. BroadcastPaymentReceivedEvent invokes OnPaymentReceived
 * synchronously with the response and then returns an already completed task.
 */
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Services.Implementations
{
    public class VivaNotificationHandler : IVivaNotificationHandler
    {
        /// <inheritdoc />
        public event PaymentReceivedDelegate OnPaymentReceived = _ => { };

        /// <inheritdoc />
        public Task BroadcastPaymentReceivedEvent(ResponsePayment responsePayment)
        {
            // The no-op initial handler keeps the event non-null unless it is explicitly removed.
            OnPaymentReceived?.Invoke(responsePayment);

            return Task.CompletedTask;
        }
    }
}
