// Stand-in for the Android WebView that hosts a BlazorWebView: serves the host page's folder (the app's wwwroot,
// copied next to the launcher as MAUI packs it into the app) as the site root, the referenced libraries' _content/...
// files, Blazor Server's hub and script, and _framework/blazor.webview.js, which starts Blazor Server and attaches
// the root components by selector (interactive, no prerendering). Every other path gets the host page.
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Maui.Hosting;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

internal static class BlazorWebViewHost
{
    public static string Identifier(RootComponent root) => root.ComponentType!.FullName!;

    public static void Show(MauiApp app, BlazorWebView webView)
    {
        app.RootComponents.AddRange(webView.RootComponents);
        var hostPage = Path.Combine(AppContext.BaseDirectory, webView.HostPage!);
        var files = new PhysicalFileProvider(Path.GetDirectoryName(hostPage)!);
        var script = ReadScript().Replace("/*ROOT_COMPONENTS*/[]", JsonSerializer.Serialize(
            webView.RootComponents.Select(r => new { selector = r.Selector, identifier = Identifier(r) })));

        var web = app.Web;
        web.UseStaticFiles(new StaticFileOptions { FileProvider = files });
        web.UseStaticFiles();
        web.MapBlazorHub();
        web.MapGet("/_framework/blazor.webview.js", () => Results.Text(script, "text/javascript"));
        web.MapFallbackToFile(Path.GetFileName(hostPage), new StaticFileOptions { FileProvider = files });
        web.StartAsync().GetAwaiter().GetResult();
    }

    private static string ReadScript()
    {
        using var stream = typeof(BlazorWebViewHost).Assembly.GetManifestResourceStream("blazor.webview.js")!;
        return new StreamReader(stream).ReadToEnd();
    }
}
