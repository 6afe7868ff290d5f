using Android.Content;
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Services.Contracts;
using System.Text;

namespace GalteNo.Platforms.Android.Services.Viva
{
    public class VivaPayment : IVivaPayment
    {
        /// <inheritdoc />
        public string SaleRequest(RequestPayment request)
        {
            var url = new StringBuilder();

            url.Append(
                $"vivapayclient://pay/v1?appId=com.galtetra.mobile&action=sale&ISV_amount=0&ISV_clientId=YOUR_CLIENT_ID&ISV_clientSecret=YOUR_CLIENT_SECRET&ISV_merchantSourceCode=YOUR_MERCHANT_SOURCE_CODE&clientTransactionId={request.Uuid}");
            // Amount and tip are written as their ToString text without escaping. The three
            // signature values below are percent-escaped, and a null value becomes empty.
            url.Append($"&amount={request.Amount}");
            url.Append($"&tipAmount={request.TipAmount}");
            url.Append("&show_receipt=false&show_transaction_result=false&show_rating=false");
            url.Append($"&aadeProviderId={Uri.EscapeDataString(request.ProviderId ?? "")}");
            url.Append($"&aadeProviderSignatureData={Uri.EscapeDataString(request.AadeProviderSignatureData ?? "")}");
            url.Append($"&aadeProviderSignature={Uri.EscapeDataString(request.AadeProviderSignature ?? "")}");
            url.Append("&callback=vivapayclient_callback://result");

            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url.ToString()));
            // NewTask is required to start an activity from the application context.
            // ExcludeFromRecents keeps the launched screen out of the recent-apps list.
            intent.SetFlags(ActivityFlags.NewTask);
            intent.AddFlags(ActivityFlags.ExcludeFromRecents);

            // StartActivity throws when no installed app handles the scheme, and that failure is
            // reported as the not-installed message. An empty return string means the app was
            // launched.
            try
            {
                global::Android.App.Application.Context.StartActivity(intent);
            }
            catch
            {
                return StringResources.sVivaAppNotInstalledError;
            }

            return string.Empty;
        }

        /// <inheritdoc />
        public Task CancelOrRefundRequest()
        {
            return Task.CompletedTask;
        }
    }
}
