/*
 * Declares a payment-received event and a method for broadcasting a ResponsePayment, plus the
 * delegate type that event handlers must match.
 */
using GalteNo.Shared.Models.Viva;

namespace GalteNo.Shared.Services.Contracts;

public interface IVivaNotificationHandler
{
    event PaymentReceivedDelegate OnPaymentReceived;
    Task BroadcastPaymentReceivedEvent(ResponsePayment responsePayment);
}

public delegate void PaymentReceivedDelegate(ResponsePayment message);
