// Stand-in for Microsoft.Maui.Controls.Hosting.UseMauiApp<TApp>(): registers the app's Application class,
// which the main activity resolves to show its MainPage.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Controls.Hosting;

public static class AppHostBuilderExtensions
{
    public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder)
        where TApp : Application
    {
        builder.Services.TryAddSingleton<Application, TApp>();
        return builder;
    }
}
