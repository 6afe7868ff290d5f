// Stand-in for Microsoft.Maui.Hosting.MauiApp / MauiAppBuilder, over ASP.NET Core's WebApplicationBuilder:
// MauiProgram.CreateMauiApp() registers the app's services into the builder's Services and Configuration; Build()
// then adds the web view's services (Blazor Server) after them, so the app's own registrations (e.g. its
// AuthenticationStateProvider, added with TryAdd) win over ASP.NET's.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Hosting;

public sealed class MauiApp : IDisposable
{
    internal MauiApp(WebApplication web, List<RootComponent> rootComponents)
    {
        Web = web;
        RootComponents = rootComponents;
    }

    /// <summary>Host side: the launcher's command line (e.g. --urls), handed to the web host the builder makes.</summary>
    internal static string[] LaunchArgs { get; set; } = [];

    internal WebApplication Web { get; }

    /// <summary>The root components of the web view shown (registered for the circuits when it is shown).</summary>
    internal List<RootComponent> RootComponents { get; }

    public IServiceProvider Services => Web.Services;

    public static MauiAppBuilder CreateBuilder(bool useDefaults = true) => new();

    public void Dispose()
    {
        Web.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)Web).Dispose();
    }
}

public sealed class MauiAppBuilder
{
    private readonly WebApplicationBuilder _web;

    internal MauiAppBuilder()
    {
        _web = WebApplication.CreateBuilder(new WebApplicationOptions { Args = MauiApp.LaunchArgs });
        // Serves the _content/... files of the referenced Razor class libraries (e.g. Blazorise's CSS) in any environment.
        _web.WebHost.UseStaticWebAssets();
    }

    public IServiceCollection Services => _web.Services;

    public ConfigurationManager Configuration => _web.Configuration;

    public MauiApp Build()
    {
        var rootComponents = new List<RootComponent>();
        Services.AddServerSideBlazor().AddCircuitOptions(options =>
        {
            foreach (var root in rootComponents)
            {
                options.RootComponents.RegisterForJavaScript(root.ComponentType!, BlazorWebViewHost.Identifier(root));
            }
        });
        return new MauiApp(_web.Build(), rootComponents);
    }
}
