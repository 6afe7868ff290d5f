// Stand-in for Microsoft.Maui.ApplicationModel.AppInfo / IAppInfo: the app's package name (its ApplicationId,
// the same as VivaPayment's appId and the APK name); MauiProgram registers Current as IAppInfo, which nothing reads.
namespace Microsoft.Maui.ApplicationModel;

public interface IAppInfo;

public static class AppInfo
{
    public static IAppInfo Current { get; } = new AppInfoImplementation();

    public static string PackageName => "com.galtetra.mobile";

    private sealed class AppInfoImplementation : IAppInfo;
}
