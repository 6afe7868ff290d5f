// Stand-in for Android.App.Activity: the lifecycle calls the OS makes on an activity
// (created once; a SingleTop activity gets later intents through OnNewIntent).
using Android.Content;
using Android.OS;

namespace Android.App;

public class Activity : Context
{
    /// <summary>The intent the activity was started with.</summary>
    public Intent Intent { get; internal set; } = new(Intent.ActionMain);

    protected virtual void OnCreate(Bundle? savedInstanceState)
    {
    }

    protected virtual void OnNewIntent(Intent? intent)
    {
    }

    internal void PerformCreate() => OnCreate(null);

    internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
}
