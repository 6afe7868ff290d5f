// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui: BlazorWebView (HostPage + RootComponents),
// RootComponent, and services.AddMauiBlazorWebView().
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Maui.Controls;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    public class BlazorWebView : View
    {
        /// <summary>The host page, relative to the app's folder (e.g. wwwroot/index.html); its folder is served as the site root.</summary>
        public string? HostPage { get; set; }

        public ObservableCollection<RootComponent> RootComponents { get; } = [];
    }

    public class RootComponent
    {
        public string? Selector { get; set; }

        public Type? ComponentType { get; set; }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class BlazorWebViewServiceCollectionExtensions
    {
        /// <summary>
        /// The web view's services (Blazor Server) are added by MauiAppBuilder.Build(), after the app's own
        /// registrations, so nothing is added here.
        /// </summary>
        public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services) => services;
    }
}
