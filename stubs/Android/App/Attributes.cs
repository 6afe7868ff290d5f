// Stand-in for the Android manifest attributes in Android.App ([Application], [Activity], [IntentFilter])
// as MainApplication and MainActivity use them.
using Android.Content.PM;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ApplicationAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string? Theme { get; set; }
    public bool MainLauncher { get; set; }
    public LaunchMode LaunchMode { get; set; }
    public ConfigChanges ConfigurationChanges { get; set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class IntentFilterAttribute : Attribute
{
    public IntentFilterAttribute(string[] actions) => Actions = actions;

    public string[] Actions { get; }
    /// <summary>
    /// Never read by ActivityThread or IntentResolver, so categories play no part in matching here,
    /// unlike on Android.
    /// </summary>
    public string[]? Categories { get; set; }
    public string? DataHost { get; set; }
    public string? DataScheme { get; set; }
}
