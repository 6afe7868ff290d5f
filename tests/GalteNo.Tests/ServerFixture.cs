using GalteNo.Auth.Providers;
using GalteNo.Server;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace GalteNo.Tests;

/// <summary>Starts the back-office server stand-in (stubs/Server) in-process on a free loopback port, and points
/// the app's data folder (GALTENO_DATA) at a fresh temporary folder.</summary>
public sealed class ServerFixture : IDisposable
{
    public WebApplication Server { get; }
    /// <summary>e.g. http://127.0.0.1:45123</summary>
    public Uri BaseAddress { get; }
    public string Host => BaseAddress.Host;
    public int Port => BaseAddress.Port;
    public string DataDir { get; } = Directory.CreateTempSubdirectory("galteno-server-").FullName;

    public ServerFixture()
    {
        Environment.SetEnvironmentVariable("GALTENO_DATA", Directory.CreateTempSubdirectory("galteno-app-").FullName);
        Server = ServerHost.Create(["--urls", "http://127.0.0.1:0", "--GALTENO_HUB_PORT=0"], DataDir);
        Server.StartAsync().GetAwaiter().GetResult();
        BaseAddress = new Uri(Server.Address());
    }

    /// <summary>The app's sign-in settings for this server.</summary>
    public LoginSettingsDto Settings(string station = "PDA1", int hubPort = 13777, string? ipAddress = null) => new()
    {
        IpAddress = ipAddress ?? Host, Port = Port, StationName = station, ApplicationName = "Hercules.Restaurant.Start", DatabaseAlias = "main",
        Company = "ΕΤΑΙ-001", Branch = "000001", Warehouse = "000001", HubIpAddress = "127.0.0.1", HubPort = hubPort,
    };

    /// <summary>Saves the settings in the app and signs the waiter in through its authentication state provider.</summary>
    public async Task SignIn(IServiceProvider app, LoginSettingsDto settings)
    {
        var saved = await app.GetRequiredService<ILoginSettingsService>().SaveLoginSettingsAsync(settings);
        Assert.True(saved.Success, saved.ErrorMessage);
        var (state, error) = await ((ExternalAuthStateProvider)app.GetRequiredService<AuthenticationStateProvider>()).LogInAsync(new LoginModelDto("waiter", "1234"));
        Assert.Equal("", error);
        Assert.True(state.User.Identity!.IsAuthenticated);
    }

    public void Dispose() => Server.StopAsync().GetAwaiter().GetResult();
}

/// <summary>Tests that sign the app in against the server share one server and run one after another
/// (the app keeps its settings and sign-in in one data folder per process).</summary>
[CollectionDefinition("Server")]
public sealed class ServerCollection : ICollectionFixture<ServerFixture>;
