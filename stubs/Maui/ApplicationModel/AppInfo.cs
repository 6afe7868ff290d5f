// Stand-in for Microsoft.Maui.ApplicationModel.AppInfo / IAppInfo: the app's package name (its ApplicationId,
// the same as VivaPayment's appId and the APK name).
namespace Microsoft.Maui.ApplicationModel;

public interface IAppInfo
{
    string PackageName { get; }
}

public static class AppInfo
{
    public static IAppInfo Current { get; } = new AppInfoImplementation();

    public static string PackageName => Current.PackageName;

    private sealed class AppInfoImplementation : IAppInfo
    {
        public string PackageName => "com.galtetra.mobile";
    }
}
