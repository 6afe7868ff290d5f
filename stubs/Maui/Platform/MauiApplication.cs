// Stand-in for Microsoft.Maui.MauiApplication and IPlatformApplication (Android): the Android Application whose
// OnCreate builds the MauiApp (CreateMauiApp) and makes it the current platform application.
using Android.Runtime;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui;

public interface IPlatformApplication
{
    static IPlatformApplication? Current { get; set; }

    IServiceProvider Services { get; }
}

public abstract class MauiApplication : Android.App.Application, IPlatformApplication
{
    protected MauiApplication(nint handle, JniHandleOwnership ownership)
        : base(handle, ownership)
    {
    }

    internal MauiApp? MauiApp { get; private set; }

    public IServiceProvider Services => MauiApp!.Services;

    protected abstract MauiApp CreateMauiApp();

    public override void OnCreate()
    {
        MauiApp = CreateMauiApp();
        IPlatformApplication.Current = this;
        base.OnCreate();
    }
}
