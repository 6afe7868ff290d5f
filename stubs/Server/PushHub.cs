// Stands in for the push hub: an ASP.NET SignalR 2 server with the hub "PoseidonHub", reached by the app's
// SignalRHubService through Microsoft.AspNet.SignalR.Client 2.4.2 at http://{HubIpAddress}:{HubPort}/signalr.
// It speaks only the part of the SignalR 2 wire protocol that client uses, with one transport
// (serverSentEvents; negotiate says TryWebSockets false): negotiate, connect/reconnect, start, send, abort.
// Hub methods the app invokes: Register, JoinGroup, LeaveGroup, Send; each call is answered {"I":id}.
// The server-to-client method is Broadcast(HubMessageDto), sent to the members of a group.
// Listens on its own port on 127.0.0.1: setting GALTENO_HUB_PORT (env var or --GALTENO_HUB_PORT=n), default 13777,
// the app's default HubPort.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;
using System.Threading.Channels;

namespace GalteNo.Server;

public static class PushHub
{
    public const string TablesGroup = "Restaurant.RefreshTables";
    public const string UpdateKey = "Poseidon.HubServer.Crud.Update";
    static readonly TimeSpan KeepAlive = TimeSpan.FromSeconds(6);
    static readonly ConcurrentDictionary<string, Connection> Connections = new();
    static long _messageId;

    sealed class Connection
    {
        public readonly Channel<string> Outbox = Channel.CreateUnbounded<string>();
        public readonly ConcurrentDictionary<string, byte> Groups = new();
    }

    /// <summary>Calls Broadcast(message) on every connection that joined <paramref name="group"/>.</summary>
    public static void Broadcast(string group, JsonNode message)
    {
        var invocation = new JsonObject { ["H"] = "PoseidonHub", ["M"] = "Broadcast", ["A"] = new JsonArray(message.DeepClone()) };
        var frame = new JsonObject { ["C"] = "d-" + Interlocked.Increment(ref _messageId), ["M"] = new JsonArray(invocation) }.ToJsonString();
        foreach (var c in Connections.Values.Where(c => c.Groups.ContainsKey(group)))
            c.Outbox.Writer.TryWrite(frame);
    }

    /// <summary>For the order store: an order changed a table, so every open tables page reloads its tables.</summary>
    public static void TablesChanged() => Broadcast(TablesGroup, new JsonObject
    {
        ["SubnetID"] = null, ["TargetKind"] = 3, ["Target"] = TablesGroup, ["Kind"] = 0, ["MessageKey"] = UpdateKey,
        ["MessageData"] = new JsonObject(), ["Audience"] = new JsonArray(), ["Args"] = new JsonObject()
    });

    /// <summary>The hub's address once started, e.g. http://127.0.0.1:13777.</summary>
    public static string? Address { get; private set; }

    /// <summary>Starts the hub on its own listener alongside <paramref name="app"/> and stops it with it.</summary>
    public static WebApplication MapPushHub(this WebApplication app)
    {
        var port = app.Configuration["GALTENO_HUB_PORT"] is { Length: > 0 } p ? p : "13777";
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        var hub = builder.Build();
        hub.Urls.Add($"http://127.0.0.1:{port}");
        var g = hub.MapGroup("/signalr");
        g.MapGet("/negotiate", (string? clientProtocol) => Results.Json(new
        {
            Url = "/signalr", ConnectionToken = Guid.NewGuid().ToString("N"), ConnectionId = Guid.NewGuid().ToString(),
            KeepAliveTimeout = 20.0, DisconnectTimeout = 30.0, ConnectionTimeout = 110.0, TryWebSockets = false,
            ProtocolVersion = clientProtocol, TransportConnectTimeout = 5.0, LongPollDelay = 0.0
        }, JsonOptions));
        g.MapGet("/connect", Stream);
        g.MapGet("/reconnect", Stream);
        g.MapGet("/start", () => Results.Json(new { Response = "started" }, JsonOptions));
        g.MapPost("/send", Send);
        g.MapPost("/abort", (string? connectionToken) =>
        {
            if (connectionToken != null && Connections.TryRemove(connectionToken, out var c))
                c.Outbox.Writer.TryComplete();
            return Results.Ok();
        });
        app.Lifetime.ApplicationStarted.Register(() =>
        {
            try { hub.StartAsync().GetAwaiter().GetResult(); Address = hub.Urls.First(); }
            catch (IOException e) { app.Logger.LogWarning("The push hub did not start: {Message}", e.Message); }
        });
        app.Lifetime.ApplicationStopping.Register(() => hub.StopAsync().GetAwaiter().GetResult());
        return app;
    }

    static readonly System.Text.Json.JsonSerializerOptions JsonOptions = new();

    // The serverSentEvents stream: the init frame (S=1), then every frame queued for the connection,
    // with a keep-alive {} whenever nothing was sent for KeepAlive.
    static async Task Stream(HttpContext ctx, string? transport, string? connectionToken)
    {
        if (transport != "serverSentEvents" || string.IsNullOrEmpty(connectionToken))
        {
            ctx.Response.StatusCode = 400;
            await ctx.Response.WriteAsync("only the serverSentEvents transport is served");
            return;
        }
        var c = Connections.GetOrAdd(connectionToken, _ => new Connection());
        ctx.Response.ContentType = "text/event-stream";
        ctx.Response.Headers.CacheControl = "no-cache";
        async Task Write(string data)
        {
            await ctx.Response.WriteAsync($"data: {data}\n\n");
            await ctx.Response.Body.FlushAsync();
        }
        // The stream also ends when the hub stops, so that shutting down does not wait for open streams.
        using var open = CancellationTokenSource.CreateLinkedTokenSource(ctx.RequestAborted,
            ctx.RequestServices.GetRequiredService<IHostApplicationLifetime>().ApplicationStopping);
        try
        {
            await Write("initialized");
            await Write("{\"C\":\"s-0,1\",\"S\":1,\"M\":[]}");
            while (!open.IsCancellationRequested)
            {
                using var wait = CancellationTokenSource.CreateLinkedTokenSource(open.Token);
                wait.CancelAfter(KeepAlive);
                try
                {
                    if (!await c.Outbox.Reader.WaitToReadAsync(wait.Token))
                        break; // aborted by the client
                    while (c.Outbox.Reader.TryRead(out var frame))
                        await Write(frame);
                }
                catch (OperationCanceledException) when (!open.IsCancellationRequested)
                {
                    await Write("{}");
                }
            }
        }
        catch (OperationCanceledException) { }
        finally
        {
            // A client that comes back reconnects under the same token and joins its groups again.
            Connections.TryRemove(new(connectionToken, c));
        }
    }

    // A hub call {"H":hub,"M":method,"A":[args],"I":id} in the form field "data"; the reply is the call's result.
    static async Task<IResult> Send(HttpRequest request, string? connectionToken)
    {
        // The client posts "data=..." url-encoded but without a Content-Type, so the form is parsed by hand.
        var form = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(await new StreamReader(request.Body).ReadToEndAsync());
        var call = JsonNode.Parse(form.TryGetValue("data", out var data) ? data.ToString() : "{}")!.AsObject();
        var id = call["I"]?.ToString();
        var args = call["A"]?.AsArray() ?? [];
        string? error = null;
        if (connectionToken == null || !Connections.TryGetValue(connectionToken, out var c))
            error = "The connection is not started.";
        else if (!string.Equals(call["H"]?.ToString(), "PoseidonHub", StringComparison.OrdinalIgnoreCase))
            error = $"Unknown hub '{call["H"]}'.";
        else switch (call["M"]?.ToString())
        {
            case "Register" when args.Count == 6:
                break;
            case "JoinGroup" when args.Count == 1 && args[0] != null:
                c.Groups[args[0]!.ToString()] = 0;
                break;
            case "LeaveGroup" when args.Count == 1 && args[0] != null:
                c.Groups.TryRemove(args[0]!.ToString(), out _);
                break;
            case "Send" when args.Count == 1 && (args[0]?["Target"]) is JsonNode target:
                Broadcast(target.ToString(), args[0]!);
                break;
            default:
                error = $"'{call["M"]}' with {args.Count} argument(s) is not a method of PoseidonHub.";
                break;
        }
        var result = new JsonObject { ["I"] = id };
        if (error != null)
            result["E"] = error;
        return Results.Text(result.ToJsonString(), "application/json");
    }
}
