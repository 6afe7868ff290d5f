// Stand-in for what Android does at app start (android.app.ActivityThread): binds the Application
// (sets Application.Context, calls OnCreate) and launches the activity marked MainLauncher, registering
// its [IntentFilter]s so that matching intents reach the running (SingleTop) instance through OnNewIntent.
using System.Reflection;
using Android.Content;

namespace Android.App;

public static class ActivityThread
{
    public static void BindApplication(Application application)
    {
        Application.Context = application;
        application.OnCreate();
    }

    public static Activity LaunchMainActivity(Assembly apk)
    {
        var type = apk.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
        var activity = (Activity)Activator.CreateInstance(type)!;
        foreach (var filter in type.GetCustomAttributes<IntentFilterAttribute>())
        {
            IntentResolver.Register(filter.Actions, filter.DataScheme, filter.DataHost, null, activity.PerformNewIntent);
        }
        activity.PerformCreate();
        return activity;
    }
}
