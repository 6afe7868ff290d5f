// Stands in for the back-office server's state: seed data, sessions, cashier sessions, the order
// store, and the table of operations (name -> handler) that externaljsoninvoke dispatches to.
using System.Security.Cryptography;
using GalteNo.Shared.Dtos.Server;

namespace GalteNo.Server;

public class CashierSession
{
    public string Id { get; set; } = "";
    public string User { get; set; } = "";
    public string? Station { get; set; }
    public string? Section { get; set; }
    public bool Open { get; set; }
}

public partial class Backoffice
{
    public const int SessionHours = 8;
    public object Sync { get; } = new();
    public Seed Seed { get; }
    public RSA Key { get; }
    public string DataDir { get; }
    public Dictionary<string, Session> Sessions { get; } = new();
    public List<CashierSession> Cashiers { get; } = new();
    public Dictionary<string, Func<Call, object?>> Handlers { get; } = new();
    public Orders Orders { get; }

    public Backoffice(string dataDir)
    {
        DataDir = dataDir;
        string FindFile(string name) => File.Exists(Path.Combine(dataDir, name)) ? Path.Combine(dataDir, name) : Path.Combine(AppContext.BaseDirectory, name);
        Seed = Seed.Load(FindFile("seed.json"));
        Key = RSA.Create();
        Key.ImportFromPem(File.ReadAllText(FindFile("server-private-key.pem")));
        RegisterSetup();
        Orders = new Orders(this);
        Orders.Register(Handlers);
        new Payments(this).Register(Handlers);
    }

    public Session NewSession(SeedUser user)
    {
        var now = DateTime.UtcNow;
        var s = new Session { Cookie = Guid.NewGuid().ToString("N"), User = user, Created = now, Expires = now.AddHours(SessionHours) };
        Sessions[s.Cookie] = s;
        return s;
    }

    public Session? FindSession(string? cookie) =>
        cookie != null && Sessions.TryGetValue(cookie, out var s) && s.Expires > DateTime.UtcNow ? s : null;

    public SeedStation Station(Session s) => Seed.Station(s.Station) ?? Seed.Stations[0];

    public string CashierName(string? cashierId)
    {
        var user = Cashiers.FirstOrDefault(c => c.Id == cashierId)?.User;
        return Seed.Users.FirstOrDefault(u => u.Username == user)?.Name ?? user ?? "";
    }

    /// <summary>The section setup as the app receives it; a device manager without an address is this server.</summary>
    public SectionsSetupDto SectionSetup(SeedSection section, Microsoft.AspNetCore.Http.HttpContext http)
    {
        var setup = section.Setup.ToObject<SectionsSetupDto>(Json.Serializer)!;
        setup.SectionId = section.Id;
        setup.DeviceManagerIPAddress ??= http.Connection.LocalIpAddress?.MapToIPv4().ToString() ?? "127.0.0.1";
        setup.DeviceManagerPort ??= http.Connection.LocalPort.ToString();
        return setup;
    }
}
