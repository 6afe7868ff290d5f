// Stands in for the back-office server's hercjson endpoints: login (secureloginculture) and the
// operation envelope (externaljsoninvoke) with its nested JSON strings, cookie and errors-as-200.
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

/// <summary>An operation failure: answered as HTTP 200 with this text in <c>Error</c>.</summary>
public class ServerError(string message, string code = "E01") : Exception(message) { public string Code { get; } = code; }

public class Session
{
    public string Cookie { get; set; } = "";
    public SeedUser User { get; set; } = new();
    public string? Station { get; set; }
    public DateTime Created { get; set; }
    public DateTime Expires { get; set; }
}

/// <summary>One decoded invoke: the session and the positional arguments, each parsed from its JSON text.</summary>
public class Call(Session session, JToken[] args, HttpContext http)
{
    public Session Session { get; } = session;
    public JToken[] Args { get; } = args;
    public HttpContext Http { get; } = http;
    public JToken Arg(int i) => i < Args.Length ? Args[i] : JValue.CreateNull();
    public T? Get<T>(int i) => Arg(i).Type == JTokenType.Null ? default : Arg(i).ToObject<T>(Json.Serializer);
    public string? Str(int i) => Arg(i).Type == JTokenType.Null ? null : Arg(i).Type == JTokenType.String ? (string?)Arg(i) : Arg(i).ToString(Formatting.None);
}

public static class Json
{
    public static readonly JsonSerializerSettings Settings = new() { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None };
    public static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);
    public static JToken Parse(string? text)
    {
        if (string.IsNullOrEmpty(text)) return JValue.CreateNull();
        using var reader = new JsonTextReader(new StringReader(text)) { FloatParseHandling = FloatParseHandling.Decimal, DateParseHandling = DateParseHandling.None };
        return JToken.ReadFrom(reader);
    }

    /// <summary>A DataTable in the app's wire form: {"Columns":[{name:type}],"Data":[rows]}. The spec lists
    /// "name T" pairs (S string, I int32, H int16, D decimal, T DateTime, B bool); a row gives the
    /// values in column order and null cells are left out.</summary>
    public static JObject Table(string spec, IEnumerable<object?[]> rows)
    {
        var cols = spec.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries).Select(c => c.Split(' ')).ToArray();
        string TypeName(string t) => t switch { "S" => "System.String", "I" => "System.Int32", "H" => "System.Int16", "D" => "System.Decimal", "T" => "System.DateTime", "B" => "System.Boolean", _ => throw new ArgumentException(t) };
        var data = new JArray();
        foreach (var row in rows)
        {
            var o = new JObject();
            for (int i = 0; i < cols.Length && i < row.Length; i++)
                if (row[i] != null) o[cols[i][0]] = JToken.FromObject(row[i]!);
            data.Add(o);
        }
        return new JObject { ["Columns"] = new JArray(cols.Select(c => new JObject { [c[0]] = TypeName(c[1]) })), ["Data"] = data };
    }
}

public static class HercJson
{
    public const int MobileServerVersion = 240413;

    public static void MapHercJson(this IEndpointRouteBuilder app)
    {
        app.MapPost("/hercjson/secureloginculture", async (HttpContext http, Backoffice bo) =>
            Results.Content(Login(bo, await ReadBody(http)), "application/json"));
        app.MapPost("/hercjson/externaljsoninvoke", async (HttpContext http, Backoffice bo) =>
            Results.Content(Invoke(bo, await ReadBody(http), http), "application/json"));
    }

    static async Task<string> ReadBody(HttpContext http)
    {
        using var reader = new StreamReader(http.Request.Body, Encoding.UTF8);
        return await reader.ReadToEndAsync();
    }

    static string ErrorReply(string error, string code) =>
        new JObject { ["Status"] = "ERROR", ["Result"] = null, ["Error"] = error, ["ErrorCode"] = code }.ToString(Formatting.None);

    static string OkReply(string result) =>
        new JObject { ["Status"] = "OK", ["Result"] = result, ["Error"] = null, ["ErrorCode"] = null }.ToString(Formatting.None);

    static string CookieInfo(Session s) => new JObject
    {
        ["created"] = s.Created.ToString("yyyy-MM-ddTHH:mm:ssZ"), ["expired"] = s.Expires.ToString("yyyy-MM-ddTHH:mm:ssZ"),
        ["username"] = s.User.Username, ["cookie"] = s.Cookie
    }.ToString(Formatting.None);

    /// <summary>Decrypts what the app's CryptoAsymmetric.Encrypt sent (RSA OAEP-SHA256, Base64).</summary>
    static string Decrypt(Backoffice bo, string? base64)
    {
        if (string.IsNullOrEmpty(base64)) return "";
        return Encoding.UTF8.GetString(bo.Key.Decrypt(Convert.FromBase64String(base64), RSAEncryptionPadding.OaepSHA256));
    }

    static string Login(Backoffice bo, string body)
    {
        string user, password;
        JObject extras;
        try
        {
            var req = (JObject)Json.Parse(body);
            user = Decrypt(bo, (string?)req["username"]);
            password = Decrypt(bo, (string?)req["password"]);
            Decrypt(bo, (string?)req["databasealias"]);
            var extrasText = Decrypt(bo, (string?)req["extras"]);
            extras = extrasText.Length > 0 ? (JObject)Json.Parse(extrasText) : new JObject();
        }
        catch (Exception)
        {
            return ErrorReply("The login data could not be read", "AUTH");
        }
        lock (bo.Sync)
        {
            var seedUser = bo.Seed.Users.FirstOrDefault(u => string.Equals(u.Username, user, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (seedUser == null) return ErrorReply("Wrong user name or password", "AUTH");
            var company = (string?)extras["Company"];
            if (company != null && company != bo.Seed.Company.Code) return ErrorReply($"Unknown company {company}", "AUTH");
            var session = bo.NewSession(seedUser);
            return OkReply(CookieInfo(session));
        }
    }

    static string Invoke(Backoffice bo, string body, HttpContext http)
    {
        JObject inner;
        try
        {
            var outer = (JObject)Json.Parse(body);
            inner = (JObject)Json.Parse((string?)outer["args"]);
        }
        catch (Exception)
        {
            return ErrorReply("Malformed request", "E00");
        }
        var operation = (string?)inner["operation"] ?? "";
        var version = inner["MobileServerVersion"];
        if (version != null && version.Type != JTokenType.Null && (int)version != MobileServerVersion)
            return ErrorReply($"Mobile server version {version} is not supported", "EVER");
        lock (bo.Sync)
        {
            var session = bo.FindSession((string?)inner["cookie"]);
            if (session == null) return ErrorReply("Session expired", "ESESSION");
            if (!bo.Handlers.TryGetValue(operation, out var handler)) return ErrorReply($"Unknown operation {operation}", "EOP");
            var args = (inner["args"] as JArray ?? new JArray()).Select(a => a.Type == JTokenType.String ? Json.Parse((string?)a) : a).ToArray();
            object? result;
            try
            {
                result = handler(new Call(session, args, http));
                bo.Orders.NotifyIfTablesChanged();
            }
            catch (ServerError e)
            {
                return ErrorReply(e.Message, e.Code);
            }
            catch (Exception e)
            {
                return ErrorReply($"{operation} failed: {e.Message}", "E99");
            }
            session.Expires = DateTime.UtcNow.AddHours(Backoffice.SessionHours);
            var l1 = new JObject
            {
                ["CookieInformation"] = CookieInfo(session),
                ["Result"] = result == null ? JValue.CreateNull() : JToken.FromObject(result, Json.Serializer),
            };
            return OkReply(l1.ToString(Formatting.None));
        }
    }
}
