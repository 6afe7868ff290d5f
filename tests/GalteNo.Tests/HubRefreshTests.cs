/*
 * Tests that a table change made on one device reaches other devices through the push hub, run
 * against the shared server fixture. Device builds a fresh app container, signs it in with the hub
 * port in its settings, and stores the initial data and section sec-1 in its global data. One test
 * renders the open tables page on a first device. A second device then opens and deletes an order,
 * and the test waits for the page's reserved count to rise by one and fall back. The other test
 * connects two hubs and checks that one update reaches both. Each test disconnects its hubs at the
 * end.
 */
using Bunit;
using GalteNo.Components.Layout;
using GalteNo.Components.Pages;
using GalteNo.Server;
using GalteNo.Shared.Dtos.Hub;
using GalteNo.Services.Implementations;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The push hub relays a tables update to every device, and the open tables page reloads its tables
/// when the hub says a table changed (opened, deleted).</summary>
[Collection("Server")]
public class HubRefreshTests(ServerFixture server)
{
    /// <summary>A device signed in to the server, with the hub set in its settings and section sec-1 chosen.</summary>
    async Task<IServiceProvider> Device()
    {
        // Each call builds a new app container, so two calls give two devices with separate
        // services and state.
        var app = MauiProgram.CreateMauiApp().Services;
        // The hub port comes from the running PushHub's address, so the device's settings point at
        // the test hub; PushHub.Address must already be set when this runs.
        await server.SignIn(app, server.Settings(hubPort: new Uri(PushHub.Address!).Port));
        // Fetches initial data as sign-in does. The two trailing false flags are passed the same
        // way in every request in these tests.
        var init = await app.GetRequiredService<IPylonWebService<InitialDataDto>>().ServerRequest(
            new ServerRequestDto { Logic = "PDAServer", Operation = "GetInitialData", Args = ["ΕΤΑΙ-001", "000001", "PDA1", ""] }, default, false, false);
        Assert.True(init.Success, init.ErrorMessage);
        var data = app.GetRequiredService<IGlobalDataService>();
        (data.GetGlobalData().InitialDataDto, data.GetGlobalData().SectionId) = (init.Data, "sec-1");
        data.SetSectionData([new SectionViewModel { Id = "sec-1", Name = "Main hall", Code = "01" }]);
        return app;
    }

    [Fact]
    public async Task Open_tables_page_shows_a_table_another_device_opens_or_frees_without_being_left()
    {
        var first = await Device();
        // Only the first device's hub is initialized; the second device only sends server
        // requests.
        await first.GetRequiredService<ISignalRHubService>().InitializeHub(); // as the Sections page does
        using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        // Services the bUnit context does not register come from the first device's container, so
        // the page shares that device's hub and global data.
        ctx.Services.AddFallbackServiceProvider(first);
        ctx.Services.GetRequiredService<ICustomNavigationManager>().Initialize(new MainLayout());
        var page = ctx.Render<SectionTables>();
        // The second .absolute-number element is read as the reserved-table count; int.Parse fails
        // the test if it is not a number.
        int Reserved() => int.Parse(page.FindAll(".absolute-number")[1].TextContent);
        // Waits until the first counter leaves "0", meaning the page has loaded its tables; taking
        // the baseline earlier would read an empty page.
        page.WaitForAssertion(() => Assert.NotEqual("0", page.FindAll(".absolute-number")[0].TextContent), TimeSpan.FromSeconds(10));
        var before = Reserved();

        var second = await Device();
        // The second device opens an order on t-10 in sec-1, with no cashier.
        var opened = await second.GetRequiredService<IPylonWebService<PDAOrderEntryDto>>().ServerRequest(new ServerRequestDto
        {
            Logic = "PDAServer", Operation = "CreateNewOrderSelection",
            Args = [second.GetRequiredService<IGlobalDataService>().GetGlobalData().InitialDataDto, "t-10", null!, "sec-1"],
        }, default, false, false);
        Assert.True(opened.Success, opened.ErrorMessage);

        // Nothing touches the first page between these steps, so the count can change only through
        // a reload the hub message triggers.
        page.WaitForAssertion(() => Assert.Equal(before + 1, Reserved()), TimeSpan.FromSeconds(10));

        // The other device leaves the table empty, so the order is deleted and the table shows free again.
        var deleted = await second.GetRequiredService<IPylonWebService<bool>>().ServerRequest(new ServerRequestDto
        {
            Logic = "PDAServer", Operation = "DeleteEmptyOrderPDANew", Args = [opened.Data, second.GetRequiredService<IGlobalDataService>().GetGlobalData().InitialDataDto, "sec-1", null!],
        }, default, false, false);
        // Both flags are checked, because the request can succeed while reporting that it deleted
        // nothing.
        Assert.True(deleted.Success && deleted.Data, deleted.ErrorMessage);
        page.WaitForAssertion(() => Assert.Equal(before, Reserved()), TimeSpan.FromSeconds(10));
        // Disconnects so the first device's hub connection does not outlive the test.
        Assert.True((await first.GetRequiredService<ISignalRHubService>().Disconnect()).Success);
    }

    [Fact]
    public async Task Hub_relays_a_tables_update_to_every_tables_page()
    {
        // Two separately signed-in devices, each contributing its own hub service.
        var hubs = new[] { await Device(), await Device() }.Select(s => s.GetRequiredService<ISignalRHubService>()).ToArray();
        // One completion source per hub; TrySetResult keeps the first message and ignores any
        // later ones.
        var received = hubs.Select(_ => new TaskCompletionSource<HubMessageDto>()).ToArray();
        for (var i = 0; i < hubs.Length; i++)
        {
            // A copy of i for the handler, so each hub's handler completes its own slot and not
            // the one i points to after the loop.
            var n = i;
            // The hub is initialized before the handler is attached and before it connects.
            await hubs[i].InitializeHub();
            hubs[i].OnMessageReceived += m => received[n].TrySetResult(m);
            var connected = await hubs[i].Connect();
            Assert.True(connected.Success, connected.ErrorMessage);
        }
        // Only the first hub sends. Both completion sources must finish, so the sender has to
        // receive its own update as well.
        await hubs[0].SendUpdateMessage();
        foreach (var r in received)
            Assert.Equal("Restaurant.RefreshTables", (await r.Task.WaitAsync(TimeSpan.FromSeconds(10))).Target);

        Assert.True((await hubs[1].Disconnect()).Success);
        Assert.True((await hubs[0].Disconnect()).Success);
    }
}
