using Android.Apps;
using Bunit;
using GalteNo.Components.Layout;
using GalteNo.Components.Pages;
using GalteNo.Auth.Providers;
using GalteNo.Components;
using GalteNo.Services.Implementations;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The start jobs as the pages run them (sign-in page, loading screen, log-out page) and the update check
/// (issue 9), through the app's own services (MauiProgram's DI) against stubs/Server.</summary>
[Collection("Server")]
public class StartJobsTests(ServerFixture server)
{
    sealed class Notifications : IMessageNotificationService
    {
        public readonly List<string> Errors = [];
        public Task ShowSuccessMessage(string message) => Task.CompletedTask;
        public Task ShowErrorMessage(string errorMessage) { Errors.Add(errorMessage); return Task.CompletedTask; }
        public Task ShowWarningMessage(string message) => Task.CompletedTask;
    }

    /// <summary>Pages rendered with the app's services, on settings that point at the server; the navigation manager
    /// is bUnit's, handed to the app's CustomNavigationManager as MainLayout hands itself over.</summary>
    async Task<(BunitContext ctx, IServiceProvider app, Notifications notes)> Pages()
    {
        var app = MauiProgram.CreateMauiApp().Services;
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var notes = new Notifications();
        ctx.Services.AddSingleton<IMessageNotificationService>(notes);
        ctx.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        ctx.Services.AddSingleton(app.GetRequiredService<AuthenticationStateProvider>());
        ctx.Services.AddSingleton(app.GetRequiredService<IAndroidDeviceInfo>());
        // Blazorise's inputs and Validations look up their options and the form's validator through the injected
        // IServiceProvider, which is bUnit's own.
        ctx.Services.AddSingleton(app.GetRequiredService<Blazorise.BlazoriseOptions>());
        ctx.Services.AddSingleton(app.GetRequiredService<FluentValidation.IValidator<LoginViewModel>>());
        ctx.Services.AddFallbackServiceProvider(app);
        ctx.Services.GetRequiredService<ICustomNavigationManager>().Initialize(new MainLayout());
        var saved = await app.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(new LoginSettingsDto
        {
            IpAddress = server.Host, Port = server.Port, StationName = "PDA1", ApplicationName = "Hercules.Restaurant.Start",
            DatabaseAlias = "main", Company = "ΕΤΑΙ-001", Branch = "000001", Warehouse = "000001",
        });
        Assert.True(saved.Success, saved.ErrorMessage);
        return (ctx, app, notes);
    }

    [Fact]
    public async Task Login_page_refuses_a_wrong_password_and_hands_the_settings_to_the_loading_screen()
    {
        var (ctx, app, notes) = await Pages();
        var page = ctx.Render<StateContainerComponent>(p => p.AddChildContent<Login>());
        var nav = ctx.Services.GetRequiredService<NavigationManager>();

        page.Find("form").Submit();
        Assert.Equal(2, page.FindAll("input.is-invalid").Count);

        page.Find("input[type=text]").Change("waiter");
        page.Find("input[type=password]").Change("wrong");
        await page.Find("form").SubmitAsync();
        page.WaitForAssertion(() => Assert.Equal(["Wrong username or password."], notes.Errors));
        Assert.DoesNotContain("loadingScreen", nav.Uri);

        page.Find("input[type=password]").Change("1234");
        await page.Find("form").SubmitAsync();
        page.WaitForAssertion(() => Assert.EndsWith("/loadingScreen", nav.Uri), TimeSpan.FromSeconds(10));
        var handed = Assert.IsType<LoginSettingsDto>(app.GetRequiredService<IGlobalDataService>().GetTransferData(false));
        Assert.Equal((server.Host, server.Port, "PDA1"), (handed.IpAddress, handed.Port, handed.StationName));

        page.Find("input[type=checkbox]").Change(true);
        Assert.True(Microsoft.Maui.Storage.Preferences.Default.Get("IsDarkMode", false));
        page.Find("input[type=checkbox]").Change(false);
    }

    [Fact]
    public async Task Loading_screen_loads_the_initial_data_then_synchronises_and_logout_returns_to_login()
    {
        var (ctx, app, _) = await Pages();
        var auth = (ExternalAuthStateProvider)app.GetRequiredService<AuthenticationStateProvider>();
        Assert.Equal("", (await auth.LogInAsync(new LoginModelDto("waiter", "1234"))).Item2);
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        var data = app.GetRequiredService<IGlobalDataService>();
        data.SetTransferData((await app.GetRequiredService<ILoginSettingsService>().GetLoginSettingsAsync()).Data);

        var loading = ctx.Render<LoadingScreen>();
        loading.WaitForAssertion(() => Assert.EndsWith("/sync", nav.Uri), TimeSpan.FromSeconds(15));
        Assert.Equal(["sec-1", "sec-2"], data.GetGlobalData().InitialDataDto.SectionIDList);

        ctx.Render<Logout>();
        Assert.EndsWith("/login", nav.Uri);
        Assert.Null(await auth.GetCookieAsync());
    }

    [Fact]
    public async Task Update_check_on_sign_in_finds_the_build_for_the_server_version_and_hands_it_to_the_installer()
    {
        var (ctx, app, notes) = await Pages();
        var updates = Directory.CreateDirectory(Path.Combine(server.DataDir, "updates")).FullName;
        File.WriteAllBytes(Path.Combine(updates, "240501.apk"), [1, 2, 3]);
        var config = app.GetRequiredService<IConfiguration>();
        Assert.StartsWith("http://127.0.0.1:", config["UpdateServer:VersionsAddress"]);
        config["UpdateServer:VersionsAddress"] = new Uri(server.BaseAddress, "updates/versions/").ToString();
        config["UpdateServer:DownloadsAddress"] = new Uri(server.BaseAddress, "updates/packages/").ToString();
        var versioning = app.GetRequiredService<IVersioningService>();
        try
        {
            Assert.Null((await versioning.NewerUpdateExists(240413, 240413)).Data);
            Assert.Equal("240501.apk", (await versioning.NewerUpdateExists(240600, 240413)).Data);

            // The server reports a newer version: signing in downloads the build and stays on the sign-in page.
            server.Server.Configuration["GALTENO_SERVER_VERSION"] = "240600";
            var page = ctx.Render<StateContainerComponent>(p => p.AddChildContent<Login>());
            page.Find("input[type=text]").Change("waiter");
            page.Find("input[type=password]").Change("1234");
            await page.Find("form").SubmitAsync();
            page.WaitForAssertion(() => Assert.Contains("content://com.galtetra.mobile.provider/files/com.galtetra.mobile.apk", PackageInstaller.Requests), TimeSpan.FromSeconds(10));
            Assert.Equal([1, 2, 3], File.ReadAllBytes(Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "com.galtetra.mobile.apk")));
            Assert.Empty(notes.Errors);
            Assert.DoesNotContain("loadingScreen", ctx.Services.GetRequiredService<NavigationManager>().Uri);
        }
        finally
        {
            server.Server.Configuration["GALTENO_SERVER_VERSION"] = null;
            File.Delete(Path.Combine(updates, "240501.apk"));
        }
    }
}
