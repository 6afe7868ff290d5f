// Stand-in for Android.Content.Context: StartActivity hands the intent to whatever registered for it
// (IntentResolver); ContentResolver is read by Settings.Secure.
namespace Android.Content;

public class Context
{
    private static readonly ContentResolver Resolver = new();

    public ContentResolver ContentResolver => Resolver;

    public virtual void StartActivity(Intent intent) => IntentResolver.Resolve(intent);
}

/// <summary>Stand-in for Android.Content.ContentResolver (only passed to Settings.Secure).</summary>
public sealed class ContentResolver
{
}

/// <summary>Stand-in for Android.Content.ActivityNotFoundException: nothing handles the intent.</summary>
public sealed class ActivityNotFoundException(string message) : Exception(message);
