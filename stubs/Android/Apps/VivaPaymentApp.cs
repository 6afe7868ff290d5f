// Stand-in for the card payment app installed on the phone (Viva): it handles the
// vivapayclient://pay/v1?action=sale&... intent that VivaPayment.SaleRequest starts, decides the sale from the
// request, and answers with the callback intent (the request's `callback`, e.g. vivapayclient_callback://result)
// carrying status, message, transactionId, clientTransactionId and aadeTransactionId, as MainActivity reads them.
// The answer is posted on the SynchronizationContext of the caller of StartActivity (on the phone, the UI thread).
//
// Decision (see README): declined when `amount` is not a positive whole number of cents, when clientTransactionId
// is missing, when aadeProviderSignature is missing or the amount inside aadeProviderSignatureData differs from
// `amount`, or when the amount's cents are 51 ("Insufficient funds"); otherwise approved.
using Android.App;
using Android.Content;

namespace Android.Apps;

internal static class VivaPaymentApp
{
    public const string Scheme = "vivapayclient";

    public static void OnIntent(Intent intent)
    {
        var request = intent.Data!;
        var callback = request.GetQueryParameter("callback");
        if (string.IsNullOrEmpty(callback) || request.GetQueryParameter("action") != "sale")
        {
            return;
        }

        var clientTransactionId = request.GetQueryParameter("clientTransactionId") ?? "";
        var reply = Decide(request, clientTransactionId) is { } declined
            ? $"status=fail&message={E(declined)}&transactionId=&clientTransactionId={E(clientTransactionId)}&aadeTransactionId="
            : $"status=success&message=&transactionId={E(Guid.NewGuid().ToString())}&clientTransactionId={E(clientTransactionId)}" +
              $"&aadeTransactionId={E(NewAadeTransactionId(request))}";
        var answer = new Intent(Intent.ActionView, Net.Uri.Parse($"{callback}?{reply}"));

        var caller = SynchronizationContext.Current;
        SendOrPostCallback deliver = _ =>
        {
            try
            {
                Application.Context.StartActivity(answer);
            }
            catch (ActivityNotFoundException)
            {
                // The app that asked is gone: nobody receives the answer.
            }
        };
        if (caller is null)
        {
            ThreadPool.QueueUserWorkItem(_ => deliver(null));
        }
        else
        {
            caller.Post(deliver, null);
        }
    }

    /// <returns>null when approved, else the decline message.</returns>
    private static string? Decide(Net.Uri request, string clientTransactionId)
    {
        if (!long.TryParse(request.GetQueryParameter("amount"), out var cents) || cents <= 0)
        {
            return "Invalid amount";
        }
        if (clientTransactionId.Length == 0)
        {
            return "Missing clientTransactionId";
        }
        var signatureData = (request.GetQueryParameter("aadeProviderSignatureData") ?? "").Split(';');
        if (string.IsNullOrWhiteSpace(request.GetQueryParameter("aadeProviderSignature"))
            || signatureData.Length < 8 || signatureData[3] != cents.ToString())
        {
            return "AADE provider signature does not match the sale";
        }
        if (cents % 100 == 51)
        {
            return "Insufficient funds";
        }
        return null;
    }

    // The provider's transaction id: the signed document's Uuid and terminal, plus a sequence of this app.
    private static int _sequence;

    private static string NewAadeTransactionId(Net.Uri request)
    {
        var data = request.GetQueryParameter("aadeProviderSignatureData")!.Split(';');
        return $"{data[0]}-{data[7]}-{Interlocked.Increment(ref _sequence)}";
    }

    private static string E(string value) => System.Uri.EscapeDataString(value);
}
