// Stand-in for the Android package manager's intent resolution: the activities and apps that declared an
// intent filter (action + data scheme/host or MIME type) receive the intents that match it. The phone's
// payment app and the package installer (stubs/Android/Apps) are installed from the start; the app's
// activities register when ActivityThread launches them.
using Android.Apps;

namespace Android.Content;

internal static class IntentResolver
{
    private sealed record Filter(string[] Actions, string? Scheme, string? Host, string? MimeType, Action<Intent> Deliver);

    private static readonly List<Filter> Filters = [];

    static IntentResolver()
    {
        Register([Intent.ActionView], VivaPaymentApp.Scheme, null, null, VivaPaymentApp.OnIntent);
        Register([Intent.ActionView], null, null, PackageInstaller.MimeType, PackageInstaller.OnIntent);
    }

    public static void Register(string[] actions, string? scheme, string? host, string? mimeType, Action<Intent> deliver)
    {
        lock (Filters)
        {
            // A newly launched activity replaces the earlier instance that declared the same filter.
            Filters.RemoveAll(f => f.Scheme == scheme && f.Host == host && f.MimeType == mimeType);
            Filters.Add(new Filter(actions, scheme, host, mimeType, deliver));
        }
    }

    public static void Resolve(Intent intent)
    {
        Filter? match;
        lock (Filters)
        {
            match = Filters.LastOrDefault(f => f.Actions.Contains(intent.Action)
                && (f.MimeType is null ? intent.Type is null : f.MimeType == intent.Type)
                && (f.Scheme is null || f.Scheme == intent.Data?.Scheme)
                && (f.Host is null || f.Host == intent.Data?.Host));
        }
        if (match is null)
        {
            throw new ActivityNotFoundException($"No activity found to handle {intent.Action} {intent.Data}");
        }
        match.Deliver(intent);
    }
}
