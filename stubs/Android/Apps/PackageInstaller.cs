// Stand-in for Android's package installer: it handles ACTION_VIEW of an
// application/vnd.android.package-archive (VersioningService's APK) and only records what it was asked to install.
using Android.Content;

namespace Android.Apps;

public static class PackageInstaller
{
    public const string MimeType = "application/vnd.android.package-archive";

    private static readonly List<string> Asked = [];

    /// <summary>The content URIs of the packages the installer was asked to install.</summary>
    public static IReadOnlyList<string> Requests
    {
        get
        {
            lock (Asked)
            {
                return Asked.ToList();
            }
        }
    }

    internal static void OnIntent(Intent intent)
    {
        lock (Asked)
        {
            Asked.Add(intent.Data?.ToString() ?? "");
        }
        Console.WriteLine($"[package installer] asked to install {intent.Data}");
    }
}
