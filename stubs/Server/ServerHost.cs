// Stands in for the back-office server host: the hercjson endpoints the app posts to, on 127.0.0.1.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GalteNo.Server;

public static class ServerHost
{
    /// <summary>Builds the server. <paramref name="dataDir"/> is where seed.json and the private key are
    /// looked for first (else next to the program) and where files the server writes go.</summary>
    public static WebApplication Create(string[] args, string? dataDir = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
        if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:7002");
        builder.Services.Configure<KestrelServerOptions>(o => o.Limits.MaxRequestBodySize = null);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.AddSingleton(new Backoffice(dataDir ?? Path.Combine(Directory.GetCurrentDirectory(), "serverdata")));
        var app = builder.Build();
        app.MapHercJson();
        app.MapDeviceManager();
        app.MapPushHub();
        app.MapUpdateServer();
        return app;
    }

    /// <summary>The address the started server listens on, e.g. http://127.0.0.1:7002.</summary>
    public static string Address(this WebApplication app) =>
        app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer>()
            .Features.Get<Microsoft.AspNetCore.Hosting.Server.Features.IServerAddressesFeature>()!.Addresses.First();
}
