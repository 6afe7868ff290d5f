using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using GalteNo.Shared.Models.Viva;
using GalteNo.Shared.Services.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo;

[Activity(
    Theme = "@style/Maui.SplashTheme",
    MainLauncher = true,
    LaunchMode = LaunchMode.SingleTop,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
[IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataHost = "result", DataScheme = "vivapayclient_callback")]
public class MainActivity : MauiAppCompatActivity
{
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // When the activity is rebuilt from saved state, its Intent is the one it was first
        // launched with, so it is not processed again.
        if (savedInstanceState is null)
        {
            HandleCallbackIntent(Intent);
        }
    }

    protected override void OnNewIntent(Intent intent)
    {
        base.OnNewIntent(intent);
        HandleCallbackIntent(intent);
    }

    private void HandleCallbackIntent(Intent intent)
    {
        var data = intent?.Data; // vivapayclient_callback://result?...
        // A normal launcher start has no data URI, so nothing is broadcast.
        if (data is null)
        {
            return;
        }

        // A missing query parameter becomes an empty string, so the payload fields set below are
        // never null.
        var status = data.GetQueryParameter("status") ?? "";
        var message = data.GetQueryParameter("message") ?? "";
        var transactionId = data.GetQueryParameter("transactionId") ?? "";
        var clientTransactionId = data.GetQueryParameter("clientTransactionId") ?? "";
        var aadeTransactionId = data.GetQueryParameter("aadeTransactionId") ?? "";

        // If no platform application is current yet, vivaHandler stays null and the result is
        // dropped without an error.
        var vivaHandler = IPlatformApplication.Current?.Services?.GetRequiredService<IVivaNotificationHandler>();

        // The check is exact and case-sensitive: only "success" counts, and any other value,
        // including a missing status, is reported as a failure.
        if (status.Equals("success"))
        {
            var p = new ResponsePayment();
            p.Success = true;
            p.TransactionId = transactionId;
            p.AadeTransactionId = aadeTransactionId;
            // The client transaction id comes back as the document entry id, which ties the result
            // to the local document.
            p.DocEntryId = clientTransactionId;
            vivaHandler?.BroadcastPaymentReceivedEvent(p);
        }
        else
        {
            // The failure payload carries the message but not the AADE transaction id.
            var p = new ResponsePayment();
            p.Success = false;
            p.Message = message;
            p.DocEntryId = clientTransactionId;
            p.TransactionId = transactionId;
            vivaHandler?.BroadcastPaymentReceivedEvent(p);
        }
    }
}
