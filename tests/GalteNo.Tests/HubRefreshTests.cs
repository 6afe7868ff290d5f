using Bunit;
using GalteNo.Auth.Providers;
using GalteNo.Components.Layout;
using GalteNo.Components.Pages;
using GalteNo.Server;
using GalteNo.Services.Implementations;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.ViewModels;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>Issue 8: the open tables page reloads its tables when the push hub says a table changed (opened, deleted).</summary>
[Collection("Server")]
public class HubRefreshTests(ServerFixture server)
{
    /// <summary>A device signed in to the server, with the hub set in its settings and section sec-1 chosen.</summary>
    async Task<IServiceProvider> Device()
    {
        var app = MauiProgram.CreateMauiApp().Services;
        var saved = await app.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(new LoginSettingsDto
        {
            IpAddress = server.Host, Port = server.Port, StationName = "PDA1", ApplicationName = "Hercules.Restaurant.Start", DatabaseAlias = "main",
            Company = "ΕΤΑΙ-001", Branch = "000001", Warehouse = "000001", HubIpAddress = "127.0.0.1", HubPort = new Uri(PushHub.Address!).Port,
        });
        Assert.True(saved.Success, saved.ErrorMessage);
        var (_, error) = await ((ExternalAuthStateProvider)app.GetRequiredService<AuthenticationStateProvider>()).LogInAsync(new LoginModelDto("waiter", "1234"));
        Assert.Equal("", error);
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
        await first.GetRequiredService<ISignalRHubService>().InitializeHub(); // as the Sections page does
        using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        ctx.Services.AddFallbackServiceProvider(first);
        ctx.Services.GetRequiredService<ICustomNavigationManager>().Initialize(new MainLayout());
        var page = ctx.Render<SectionTables>();
        int Reserved() => int.Parse(page.FindAll(".absolute-number")[1].TextContent);
        page.WaitForAssertion(() => Assert.NotEqual("0", page.FindAll(".absolute-number")[0].TextContent), TimeSpan.FromSeconds(10));
        var before = Reserved();

        var second = await Device();
        var opened = await second.GetRequiredService<IPylonWebService<PDAOrderEntryDto>>().ServerRequest(new ServerRequestDto
        {
            Logic = "PDAServer", Operation = "CreateNewOrderSelection",
            Args = [second.GetRequiredService<IGlobalDataService>().GetGlobalData().InitialDataDto, "t-10", null!, "sec-1"],
        }, default, false, false);
        Assert.True(opened.Success, opened.ErrorMessage);

        page.WaitForAssertion(() => Assert.Equal(before + 1, Reserved()), TimeSpan.FromSeconds(10));

        // The other device leaves the table empty, so the order is deleted and the table shows free again.
        var deleted = await second.GetRequiredService<IPylonWebService<bool>>().ServerRequest(new ServerRequestDto
        {
            Logic = "PDAServer", Operation = "DeleteEmptyOrderPDANew", Args = [opened.Data, second.GetRequiredService<IGlobalDataService>().GetGlobalData().InitialDataDto, "sec-1", null!],
        }, default, false, false);
        Assert.True(deleted.Success && deleted.Data, deleted.ErrorMessage);
        page.WaitForAssertion(() => Assert.Equal(before, Reserved()), TimeSpan.FromSeconds(10));
        Assert.True((await first.GetRequiredService<ISignalRHubService>().Disconnect()).Success);
    }
}
