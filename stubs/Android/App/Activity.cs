// Stand-in for Android.App.Activity: the lifecycle calls the OS makes on an activity
// (created once; a SingleTop activity gets later intents through OnNewIntent).
using Android.Content;

namespace Android.App;

public class Activity : Context
{
    protected virtual void OnCreate()
    {
    }

    protected virtual void OnNewIntent(Intent? intent)
    {
    }

    internal void PerformCreate() => OnCreate();

    internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
}
