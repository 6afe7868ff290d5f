// Stand-in for Android.App.Application: the app process object; its static Context is what
// VivaPayment, VersioningService and AndroidDeviceInfo use to start activities and read settings.
using Android.Content;
using Android.Runtime;

namespace Android.App;

public class Application : Context
{
    private static Context? _context;

    public Application()
    {
    }

    protected Application(nint javaReference, JniHandleOwnership transfer)
    {
    }

    /// <summary>The application context; set when the launcher binds the application (ActivityThread).</summary>
    public static Context Context
    {
        get => _context ??= new Application();
        internal set => _context = value;
    }

    public virtual void OnCreate()
    {
    }
}
