// Stand-in for Android.Content.Intent and ActivityFlags, as VivaPayment, VersioningService and MainActivity use them.
// The flags (new task, exclude from recents, grant URI read) mean nothing without Android's task stack: they are accepted.
namespace Android.Content;

public class Intent
{
    public const string ActionMain = "android.intent.action.MAIN";
    public const string ActionView = "android.intent.action.VIEW";
    public const string CategoryDefault = "android.intent.category.DEFAULT";
    public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

    public Intent(string action) => Action = action;

    public Intent(string action, Net.Uri? uri)
    {
        Action = action;
        Data = uri;
    }

    public string Action { get; }
    public Net.Uri? Data { get; private set; }
    public string? Type { get; private set; }

    public Intent SetFlags(ActivityFlags flags) => this;

    public Intent AddFlags(ActivityFlags flags) => this;

    public Intent SetDataAndType(Net.Uri? data, string? type)
    {
        Data = data;
        Type = type;
        return this;
    }
}

[Flags]
public enum ActivityFlags
{
    GrantReadUriPermission = 0x1,
    ExcludeFromRecents = 0x800000,
    NewTask = 0x10000000,
}
