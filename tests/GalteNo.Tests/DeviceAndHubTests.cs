using System.Text;
using GalteNo.Auth.Providers;
using GalteNo.Platforms.Android.Services.Versioning;
using GalteNo.Server;
using GalteNo.Shared.Dtos.Hub;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.Services.Contracts.Eft;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>The device manager, push hub and update server of stubs/Server, reached through the app's own services.</summary>
[Collection("Server")]
public class DeviceAndHubTests
{
    readonly ServerFixture server;

    public DeviceAndHubTests(ServerFixture server)
    {
        this.server = server;
        Environment.SetEnvironmentVariable("GALTENO_PRINTOUTS", Path.Combine(server.DataDir, "printouts"));
    }

    /// <summary>The app signed in, with the initial data and section sec-1 in its global data.</summary>
    async Task<IServiceProvider> App()
    {
        var services = MauiProgram.CreateMauiApp().Services.CreateScope().ServiceProvider;
        var saved = await services.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(new LoginSettingsDto
        {
            IpAddress = server.Host, Port = server.Port, StationName = "PDA1", ApplicationName = "Hercules.Restaurant.Start", DatabaseAlias = "main",
            Company = "ΕΤΑΙ-001", Branch = "000001", Warehouse = "000001", HubIpAddress = "127.0.0.1", HubPort = PushHub.Address is { } hub ? new Uri(hub).Port : 13777,
        });
        Assert.True(saved.Success, saved.ErrorMessage);
        var (_, error) = await ((ExternalAuthStateProvider)services.GetRequiredService<AuthenticationStateProvider>()).LogInAsync(new LoginModelDto("waiter", "1234"));
        Assert.Equal("", error);
        var init = await services.GetRequiredService<IPylonWebService<InitialDataDto>>().ServerRequest(
            new ServerRequestDto { Logic = "PDAServer", Operation = "GetInitialData", Args = ["ΕΤΑΙ-001", "000001", "PDA1", ""] }, default, false, false);
        Assert.True(init.Success, init.ErrorMessage);
        var globalData = services.GetRequiredService<IGlobalDataService>().GetGlobalData();
        (globalData.InitialDataDto, globalData.SectionId) = (init.Data, "sec-1");
        return services;
    }

    [Fact]
    public async Task Kitchen_ticket_is_printed_to_a_readable_file_and_an_empty_one_is_refused()
    {
        var app = await App();
        var setup = app.GetRequiredService<IGlobalDataService>().GetGlobalData().InitialDataDto.SectionsSetupList!.Single(s => s.SectionId == "sec-1");
        PrepCentersResultDto Kitchen(string? ticket) => new()
        {
            PrinterName = "KITCHEN", PrinterAddress = $"{setup.DeviceManagerIPAddress}:{setup.DeviceManagerPort}", Channel = 2,
            DocsToPrint = [new() { Filename = "K-1.txt", Stream = ticket == null ? null : Encoding.UTF8.GetBytes(ticket) }],
        };
        var ticket = $"Table 7 · {Guid.NewGuid():N}\n2 x Steak";
        var printed = await app.GetRequiredService<IDeviceManagerService>().SendPrepCentersForPrintAsync(Kitchen(ticket), default, false);
        Assert.True(printed.Success, printed.ErrorMessage);
        var file = Assert.Single(Directory.GetFiles(DeviceManager.Printouts), f => File.ReadAllText(f).Contains(ticket));
        Assert.StartsWith("K-1.txt · printer channel 2", File.ReadAllText(file));

        var empty = await app.GetRequiredService<IDeviceManagerService>().SendPrepCentersForPrintAsync(Kitchen(null), default, false);
        Assert.Equal("The document is empty.\n", empty.ErrorMessage);
    }

    [Fact]
    public async Task Card_terminals_are_listed_and_a_sale_is_approved_or_declined()
    {
        var eft = (await App()).GetRequiredService<IEftService>();
        Assert.Equal(["T0001", "T0002"], (await eft.GetAvailableDevices()).Select(d => d.TerminalID));
        Dictionary<string, object> Sale(decimal amount) => new()
        {
            ["EFTPosChannel"] = (short)1, ["EftTransType"] = 1,
            ["RequestDict"] = new Dictionary<string, object> { ["Amount"] = amount, ["Tip"] = 1.00m, ["TerminalID"] = "T0001", ["SourceTransId"] = "ECR-1" },
        };
        var approved = await eft.SendTransactionToEftPos(Sale(12.40m));
        Assert.Equal((true, 13.40m, "T0001", "ECR-1"), (approved.Success, approved.Amount, approved.Device, approved.EcrID));
        var declined = await eft.SendTransactionToEftPos(Sale(12.13m));
        Assert.Equal((false, "DECLINED"), (declined.Success, declined.ResultMessage));
    }

    [Fact]
    public async Task Hub_relays_a_tables_update_to_every_tables_page_and_the_server_can_broadcast_one()
    {
        var hubs = new[] { await App(), await App() }.Select(s => s.GetRequiredService<ISignalRHubService>()).ToArray();
        var received = hubs.Select(_ => new TaskCompletionSource<HubMessageDto>()).ToArray();
        for (var i = 0; i < hubs.Length; i++)
        {
            var n = i;
            await hubs[i].InitializeHub();
            hubs[i].OnMessageReceived += m => received[n].TrySetResult(m);
            var connected = await hubs[i].Connect();
            Assert.True(connected.Success, connected.ErrorMessage);
        }
        await hubs[0].SendUpdateMessage();
        foreach (var r in received)
            Assert.Equal("Restaurant.RefreshTables", (await r.Task.WaitAsync(TimeSpan.FromSeconds(10))).Target);

        Assert.True((await hubs[1].Disconnect()).Success);
        received[0] = new();
        PushHub.TablesChanged();
        Assert.Equal("Poseidon.HubServer.Crud.Update", (await received[0].Task.WaitAsync(TimeSpan.FromSeconds(10))).MessageKey);
        Assert.True((await hubs[0].Disconnect()).Success);
    }

    [Fact]
    public async Task Update_server_offers_the_build_for_the_server_version_and_sends_its_package()
    {
        var versions = ActivatorUtilities.CreateInstance<VersioningService>(await App(), new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["UpdateServer:VersionsAddress"] = $"{server.BaseAddress}updates/versions/", ["UpdateServer:DownloadsAddress"] = $"{server.BaseAddress}updates/packages/",
        }).Build());
        Assert.Null((await versions.NewerUpdateExists(240413, 240413)).Data);
        var folder = Directory.CreateDirectory(Path.Combine(server.DataDir, "updates")).FullName;
        File.WriteAllText(Path.Combine(folder, "240401.apk"), "APK 240401");
        File.WriteAllText(Path.Combine(folder, "240501.apk"), "APK 240501");
        Assert.Equal("240401.apk", (await versions.NewerUpdateExists(240413, 240413)).Data);
        Assert.Null((await versions.NewerUpdateExists(240501, 240501)).Data);

        await versions.DownloadAndInstallCompatibleVersion(240413, 240413, "240401.apk");
        Assert.Equal("APK 240401", File.ReadAllText(Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "com.galtetra.mobile.apk")));
    }
}
