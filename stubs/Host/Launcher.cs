// Stands in for what Android and MAUI do when the app is started from the phone's launcher: the OS binds the app's
// Application (MainApplication, whose OnCreate calls MauiProgram.CreateMauiApp) and launches the activity marked
// MainLauncher (MainActivity), which shows App's MainPage: its BlazorWebView is served on the --urls address.
using System.Globalization;
using Android.App;
using Android.Runtime;
using Microsoft.Maui.Hosting;

namespace GalteNo.Host;

public static class Launcher
{
    /// <summary>Starts the app; e.g. Start("--urls", "http://127.0.0.1:5000"). Dispose the result to stop it.</summary>
    public static MauiApp Start(params string[] args)
    {
        // The phone's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo("en-US");
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");

        if (!args.Any(a => a.StartsWith("--urls", StringComparison.Ordinal)) && Environment.GetEnvironmentVariable("ASPNETCORE_URLS") is null)
        {
            args = [.. args, "--urls", "http://127.0.0.1:5000"];
        }
        // The launcher's static web assets (Blazor's script, the libraries' _content) also when it runs in another process (tests).
        var manifest = Path.Combine(AppContext.BaseDirectory, $"{typeof(Launcher).Assembly.GetName().Name}.staticwebassets.runtime.json");
        if (File.Exists(manifest))
        {
            args = [.. args, "--staticWebAssets", manifest];
        }
        MauiApp.LaunchArgs = args;

        var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        ActivityThread.BindApplication(application);
        ActivityThread.LaunchMainActivity(typeof(MainApplication).Assembly);
        return application.MauiApp!;
    }
}
