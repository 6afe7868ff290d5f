using GalteNo.Server;
using Microsoft.AspNetCore.Builder;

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

    public void Dispose() => Server.StopAsync().GetAwaiter().GetResult();
}

/// <summary>Tests that sign the app in against the server share one server and run one after another
/// (the app keeps its settings and sign-in in one data folder per process).</summary>
[CollectionDefinition("Server")]
public sealed class ServerCollection : ICollectionFixture<ServerFixture>;
