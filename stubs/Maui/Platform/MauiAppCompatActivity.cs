// Stand-in for Microsoft.Maui.MauiAppCompatActivity (Android): when created, it shows the app's MainPage; a
// ContentPage holding a BlazorWebView is shown through the web view host (Blazor Server on 127.0.0.1).
// OnNewIntent is Android's (Android.App.Activity).
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace Microsoft.Maui;

public class MauiAppCompatActivity : Android.App.Activity
{
    protected override void OnCreate(Android.OS.Bundle? savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        var platform = (MauiApplication)IPlatformApplication.Current!;
        var app = platform.Services.GetRequiredService<Application>();
        if (app.MainPage is ContentPage { Content: BlazorWebView webView })
        {
            BlazorWebViewHost.Show(platform.MauiApp!, webView);
        }
    }
}
