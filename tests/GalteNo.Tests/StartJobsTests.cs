/*
 * Renders the app's Blazor pages with bUnit over the app's own service container and runs them
 * against the shared in-process server. The tests cover sign-in, the loading and sync screens,
 * log-out, settings, the update check, resuming a stored sign-in and the tables page. Pages()
 * builds each test's context: it copies a few app singletons into bUnit's container, where
 * components resolve them through bUnit's provider, and falls back to the app's provider for
 * everything else. It then saves settings that point at the server. Tests that change shared
 * server state, such as the reported version or an open order, undo it in finally blocks so later
 * tests in the collection start clean.
 */
using Android.Apps;
using Bunit;
using GalteNo.Components.Layout;
using GalteNo.Components.Pages;
using GalteNo.Auth.Providers;
using GalteNo.Components;
using GalteNo.Services.Implementations;
using GalteNo.Models.Entities;
using GalteNo.Models.Extensions;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The start jobs as the pages run them (sign-in page, loading screen, log-out page) and the update check
/// through the app's own services (MauiProgram's DI) against stubs/Server.</summary>
[Collection("Server")]
public class StartJobsTests(ServerFixture server)
{
    /// <summary>
    /// Records every error message so tests can assert on exactly what the user was told. Success
    /// and warning messages are dropped.
    /// </summary>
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
        // A new app container on each call, but its stored settings and sign-in live in the
        // process-wide data folder the fixture set up, so state from earlier tests can still be
        // present.
        var app = MauiProgram.CreateMauiApp().Services;
        var ctx = new BunitContext();
        // Loose mode answers unplanned JS calls with defaults instead of throwing, so components'
        // interop does not fail the render.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        var notes = new Notifications();
        ctx.Services.AddSingleton<IMessageNotificationService>(notes);
        // Registered in bUnit's container so it wraps bUnit's NavigationManager, whose Uri the
        // tests read to see where a page navigated.
        ctx.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        // The same provider instance the app uses, so a sign-in made through the app's services is
        // seen by the rendered pages.
        ctx.Services.AddSingleton(app.GetRequiredService<AuthenticationStateProvider>());
        // Routes' AuthorizeRouteView checks [Authorize] pages with the app's authorization services, not bUnit's placeholders.
        ctx.Services.AddSingleton(app.GetRequiredService<IAuthorizationService>());
        ctx.Services.AddSingleton(app.GetRequiredService<IAuthorizationPolicyProvider>());
        ctx.Services.AddSingleton(app.GetRequiredService<IAndroidDeviceInfo>());
        // Blazorise's inputs and Validations look up their options and the form's validator through the injected
        // IServiceProvider, which is bUnit's own.
        ctx.Services.AddSingleton(app.GetRequiredService<Blazorise.BlazoriseOptions>());
        ctx.Services.AddSingleton(app.GetRequiredService<FluentValidation.IValidator<LoginViewModel>>());
        ctx.Services.AddSingleton(app.GetRequiredService<FluentValidation.IValidator<LoginSettingsModel>>());
        // Anything not registered above is resolved from the app's provider. The explicit
        // registrations are found first.
        ctx.Services.AddFallbackServiceProvider(app);
        ctx.Services.GetRequiredService<ICustomNavigationManager>().Initialize(new MainLayout());
        // Unlike the fixture's Settings, these leave the hub address and port at their defaults.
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

        // Submitting the empty form fails validation on both the username and the password field,
        // which gives two inputs marked invalid.
        page.Find("form").Submit();
        Assert.Equal(2, page.FindAll("input.is-invalid").Count);

        page.Find("input[type=text]").Change("waiter");
        page.Find("input[type=password]").Change("wrong");
        // The wrong password passes validation and is refused by the server, so exactly one error
        // notification appears and the page does not move on.
        await page.Find("form").SubmitAsync();
        page.WaitForAssertion(() => Assert.Equal(["Wrong username or password."], notes.Errors));
        Assert.DoesNotContain("loadingScreen", nav.Uri);

        page.Find("input[type=password]").Change("1234");
        await page.Find("form").SubmitAsync();
        // The longer wait covers the round trip to the server for the sign-in.
        page.WaitForAssertion(() => Assert.EndsWith("/loadingScreen", nav.Uri), TimeSpan.FromSeconds(10));
        // The login page leaves the settings it signed in with in the global data service's
        // transfer slot, which is where the loading screen picks them up.
        var handed = Assert.IsType<LoginSettingsDto>(app.GetRequiredService<IGlobalDataService>().GetTransferData(false));
        Assert.Equal((server.Host, server.Port, "PDA1"), (handed.IpAddress, handed.Port, handed.StationName));

        // The checkbox writes the dark-mode flag to MAUI preferences. It is switched back off so
        // the stored preference does not carry into later runs.
        page.Find("input[type=checkbox]").Change(true);
        Assert.True(Microsoft.Maui.Storage.Preferences.Default.Get("IsDarkMode", false));
        page.Find("input[type=checkbox]").Change(false);
    }

    [Fact]
    public async Task Loading_screen_loads_the_initial_data_then_synchronises_and_logout_returns_to_login()
    {
        var (ctx, app, _) = await Pages();
        // Signs in directly through the provider, skipping the login page. Item2 is the error
        // text, which is empty on success.
        var auth = (ExternalAuthStateProvider)app.GetRequiredService<AuthenticationStateProvider>();
        Assert.Equal("", (await auth.LogInAsync(new LoginModelDto("waiter", "1234"))).Item2);
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        var data = app.GetRequiredService<IGlobalDataService>();
        // Fills the transfer slot with the stored settings the way the login page does before it
        // navigates.
        data.SetTransferData((await app.GetRequiredService<ILoginSettingsService>().GetLoginSettingsAsync()).Data);

        var loading = ctx.Render<LoadingScreen>();
        // The loading screen fetches the initial data from the server, keeps it in global data and
        // moves on to /sync. The section list sec-1 and sec-2 comes from the server.
        loading.WaitForAssertion(() => Assert.EndsWith("/sync", nav.Uri), TimeSpan.FromSeconds(15));
        Assert.Equal(["sec-1", "sec-2"], data.GetGlobalData().InitialDataDto.SectionIDList);

        // A download the server refuses (a station it doesn't know) offers the way back to login.
        await app.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(server.Settings("PDA9"));
        // Station PDA9 was saved after the loading screen finished, so only the synchronisation
        // page's download uses it and gets refused.
        var sync = ctx.Render<Synchronisation>();
        sync.WaitForAssertion(() => Assert.Contains("Failed to synchronise.", sync.Markup), TimeSpan.FromSeconds(15));

        // Rendering Logout navigates back to login and clears the stored cookie.
        ctx.Render<Logout>();
        Assert.EndsWith("/login", nav.Uri);
        Assert.Null(await auth.GetCookieAsync());
    }

    [Fact]
    public async Task Update_check_on_sign_in_finds_the_build_for_the_server_version_and_hands_it_to_the_installer()
    {
        var (ctx, app, notes) = await Pages();
        // Builds are served from an updates folder inside the server's data folder, so dropping a
        // file here makes it available for download.
        var updates = Directory.CreateDirectory(Path.Combine(server.DataDir, "updates")).FullName;
        File.WriteAllBytes(Path.Combine(updates, "240501.apk"), [1, 2, 3]);
        var config = app.GetRequiredService<IConfiguration>();
        // The configured address is a loopback default. It is replaced with this server's address,
        // whose port is picked at random at start.
        Assert.StartsWith("http://127.0.0.1:", config["UpdateServer:VersionsAddress"]);
        config["UpdateServer:VersionsAddress"] = new Uri(server.BaseAddress, "updates/versions/").ToString();
        config["UpdateServer:DownloadsAddress"] = new Uri(server.BaseAddress, "updates/packages/").ToString();
        var versioning = app.GetRequiredService<IVersioningService>();
        try
        {
            // With the server and the app both at 240413 nothing newer exists. With the server at
            // 240600 and the app at 240413, the one build in the folder, 240501, is found.
            Assert.Null((await versioning.NewerUpdateExists(240413, 240413)).Data);
            Assert.Equal("240501.apk", (await versioning.NewerUpdateExists(240600, 240413)).Data);

            // The server reports a newer version: signing in downloads the build and stays on the sign-in page.
            server.Server.Configuration["GALTENO_SERVER_VERSION"] = "240600";
            var page = ctx.Render<StateContainerComponent>(p => p.AddChildContent<Login>());
            page.Find("input[type=text]").Change("waiter");
            page.Find("input[type=password]").Change("1234");
            await page.Find("form").SubmitAsync();
            // PackageInstaller.Requests records each install request, and the test waits for the
            // content URI of the downloaded file.
            page.WaitForAssertion(() => Assert.Contains("content://com.galtetra.mobile.provider/files/com.galtetra.mobile.apk", PackageInstaller.Requests), TimeSpan.FromSeconds(10));
            // The downloaded file holds the same three bytes written on the server, so the build
            // arrived unchanged.
            Assert.Equal([1, 2, 3], File.ReadAllBytes(Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "com.galtetra.mobile.apk")));
            Assert.Empty(notes.Errors);
            Assert.DoesNotContain("loadingScreen", ctx.Services.GetRequiredService<NavigationManager>().Uri);
        }
        finally
        {
            // Clearing the version and deleting the build keeps the other tests in the shared
            // server collection from being offered an update.
            server.Server.Configuration["GALTENO_SERVER_VERSION"] = null;
            File.Delete(Path.Combine(updates, "240501.apk"));
        }
    }

    [Fact]
    public async Task Settings_page_refuses_an_invalid_address_and_saves_a_valid_one_then_goes_to_login()
    {
        var (ctx, app, _) = await Pages();
        var settings = app.GetRequiredService<ILoginSettingsService>();
        var page = ctx.Render<Settings>();
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        // Finds the .mb-3 form group whose text starts with the label and returns its input or
        // select.
        AngleSharp.Dom.IElement Field(string label) => page.FindAll(".mb-3").First(f => f.TextContent.Trim().StartsWith(label)).QuerySelector("input, select")!;
        // Waits until the stored settings have been loaded into the form.
        page.WaitForAssertion(() => Assert.Equal(server.Host, Field("IP Address").GetAttribute("value")));

        // 256 is above the 255 an address part allows and 70000 is above the 65535 a port allows.
        // The station name is valid, so exactly the two messages below appear, in form order.
        Field("IP Address").Change("127.0.0.256");
        Field("Port").Change("70000");
        Field("Station Name").Change("PDA7");
        await page.Find("form").SubmitAsync();
        page.WaitForAssertion(() => Assert.Equal(["Please enter a valid IP address.", "Please enter a valid port number (1-65535)."], page.FindAll(".invalid-feedback").Select(e => e.TextContent.Trim())));
        // The invalid form was not saved: the stored station is still PDA1 even though PDA7 was
        // typed.
        var kept = (await settings.GetLoginSettingsAsync()).Data;
        Assert.Equal(("PDA1", server.Port), (kept.StationName, kept.Port));
        Assert.DoesNotContain("login", nav.Uri);

        // PDA7 is still in the form, so this submit saves it together with the now-valid address
        // and port.
        Field("IP Address").Change(server.Host);
        Field("Port").Change(server.Port.ToString());
        await page.Find("form").SubmitAsync();
        page.WaitForAssertion(() => Assert.EndsWith("/login", nav.Uri));
        var saved = (await settings.GetLoginSettingsAsync()).Data;
        Assert.Equal((server.Host, server.Port, "PDA7", "Hercules.Restaurant.Start"), (saved.IpAddress, saved.Port, saved.StationName, saved.ApplicationName));
    }

    [Fact]
    public async Task Start_resumes_a_stored_sign_in_on_the_sections_page_and_a_signed_out_app_goes_to_login()
    {
        // An earlier run signed in and kept the initial data, as the loading screen keeps it.
        var earlier = MauiProgram.CreateMauiApp().Services;
        // Signs in on a separate container and stores the initial data in the repository. The
        // container built by Pages() sees both because the two share the data folder.
        await server.SignIn(earlier, server.Settings());
        var init = await earlier.GetRequiredService<IPylonWebService<InitialDataDto>>().ServerRequest(
            new ServerRequestDto { Logic = "PDAServer", Operation = "GetInitialData", Args = ["ΕΤΑΙ-001", "000001", "PDA1", ""] }, default, false, false);
        // DeleteAllAndReInsertAsync replaces whatever initial data an earlier test stored, leaving
        // only this copy.
        await earlier.GetRequiredService<IRepository<InitialDataModel>>().DeleteAllAndReInsertAsync(init.Data.ToInitialDataModel());

        var (ctx, app, notes) = await Pages();
        var auth = app.GetRequiredService<AuthenticationStateProvider>();
        // The stored sign-in is already restored before any page renders.
        Assert.True((await auth.GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);
        var nav = ctx.Services.GetRequiredService<NavigationManager>();
        var routes = ctx.Render<Routes>();
        // One card for each of the two sections, sec-1 and sec-2.
        routes.WaitForAssertion(() => Assert.Equal(2, routes.FindAll(".sections__container").Count), TimeSpan.FromSeconds(10));
        // Splitting on whitespace and rejoining with single spaces collapses the card's markup
        // spacing, so the text can be compared as Main hall Tables: 10.
        var cards = routes.FindAll(".sections__container").Select(c => string.Join(" ", c.TextContent.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries))).ToList();
        Assert.StartsWith("Main hall Tables: 10", cards[0]);
        Assert.StartsWith("Terrace Tables: 6", cards[1]);
        // The resumed sign-in stays on the root page instead of going through login.
        Assert.Equal("http://localhost/", nav.Uri);
        Assert.Empty(notes.Errors);

        // The back button signs out; the first page then sends the app to the sign-in page.
        await routes.Find(".button-back").ClickAsync(new Microsoft.AspNetCore.Components.Web.MouseEventArgs());
        routes.WaitForAssertion(() => Assert.EndsWith("/login", nav.Uri));
        // After sign-out the identity is gone altogether, not just unauthenticated.
        Assert.Null((await auth.GetAuthenticationStateAsync()).User.Identity);
    }

    [Fact]
    public async Task Tables_page_filters_open_and_empty_tables_and_searches_them_by_code()
    {
        var (ctx, app, _) = await Pages();
        // Signs in on this test's own container, so the pages rendered below use the same sign-in.
        await server.SignIn(app, server.Settings(hubPort: 1));
        var init = await app.GetRequiredService<IPylonWebService<InitialDataDto>>().ServerRequest(
            new ServerRequestDto { Logic = "PDAServer", Operation = "GetInitialData", Args = ["ΕΤΑΙ-001", "000001", "PDA1", ""] }, default, false, false);
        // Sets the initial data and the chosen section in global data, which the tables page
        // reads.
        var global = app.GetRequiredService<IGlobalDataService>().GetGlobalData();
        (global.InitialDataDto, global.SectionId) = (init.Data, "sec-1");
        // Table 10 has an open order (deleted again at the end, as leaving it empty does).
        var order = await app.GetRequiredService<IPylonWebService<PDAOrderEntryDto>>().ServerRequest(new ServerRequestDto
        { Logic = "PDAServer", Operation = "CreateNewOrderSelection", Args = [init.Data, "t-10", null!, "sec-1"] }, default, false, false);
        Assert.True(order.Success, order.ErrorMessage);
        try
        {
            var page = ctx.Render<SectionTables>();
            // Table codes sorted, so the comparisons do not depend on render order.
            string[] Shown() => page.FindAll(".section-tables__container .fs-xl").Select(t => t.TextContent).Order().ToArray();
            // Reads the number badge of a filter: 0 is all tables, 1 the reserved ones and 2 the
            // empty ones.
            int Count(int filter) => int.Parse(page.FindAll(".absolute-number")[filter].TextContent);
            void Filter(int filter) => page.FindAll(".filter-section-tables button")[filter].Click();
            page.WaitForAssertion(() => Assert.Equal(10, Shown().Length), TimeSpan.FromSeconds(10));
            // The 10 tables of sec-1 split between reserved and empty, and t-10 must be among the
            // reserved because of the order opened above.
            var (reserved, empty) = (Count(1), Count(2));
            Assert.Equal((10, 10), (Count(0), reserved + empty));

            Filter(1);
            page.WaitForAssertion(() => Assert.Equal(reserved, Shown().Length));
            Assert.Contains("10", Shown());
            Filter(2);
            page.WaitForAssertion(() => Assert.Equal(empty, Shown().Length));
            Assert.DoesNotContain("10", Shown());
            Filter(0);
            page.WaitForAssertion(() => Assert.Equal(10, Shown().Length));

            // Among codes 1 to 10, searching for 1 matches only 1 and 10.
            page.Find(".search-filter-input").Input("1");
            page.WaitForAssertion(() => Assert.Equal(["1", "10"], Shown()));
            page.Find(".search-filter-input").Input("");
            page.WaitForAssertion(() => Assert.Equal(10, Shown().Length));
        }
        finally
        {
            // Deletes the order again so table 10 is empty for the other tests. The server must
            // both succeed and return true.
            var deleted = await app.GetRequiredService<IPylonWebService<bool>>().ServerRequest(new ServerRequestDto
            { Logic = "PDAServer", Operation = "DeleteEmptyOrderPDANew", Args = [order.Data, init.Data, "sec-1", null!] }, default, false, false);
            Assert.True(deleted.Success && deleted.Data, deleted.ErrorMessage);
        }
    }
}
