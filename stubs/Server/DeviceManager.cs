// Stands in for the device manager (printers, fiscal signature device, fiscal printer, card terminals) that the
// app's DeviceManagerService / DeviceManagerPrinting reach at http://{DeviceManagerIPAddress}:{DeviceManagerPort}
// under /devicesmanager/web/api. It is served on this server's own host: a section (or prep centre) without a
// device manager address in seed.json gets this server's address.
// - ReportItem/PrintDocument: writes each document as a text file to the printouts folder
//   (GALTENO_PRINTOUTS, default ./printouts).
// - FiscalSignature/SignDocument: the signature is the SHA-256 of the text to sign; the serial is a running counter.
// - FiscalPrinter/PrintToFiscal: writes the fiscal data set as a text file to the printouts folder.
// - EFTPos/GetAvailableDevices: the terminals of seed.json ("EftTerminals").
// - EFTPos/PerformEftPosTransaction: the terminal on the request's channel approves, except that it declines
//   an amount whose cents are .13 (e.g. 12.13); there is no terminal on an unknown channel.
// Failures are answered 200 with Success false and at least one error, or 400 with the message (never 408/5xx).
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Print;

namespace GalteNo.Server;

public static class DeviceManager
{
    static int _printed, _signed, _transactions;

    /// <summary>Where printed documents are written.</summary>
    public static string Printouts => Environment.GetEnvironmentVariable("GALTENO_PRINTOUTS") is { Length: > 0 } dir
        ? dir : Path.Combine(Directory.GetCurrentDirectory(), "printouts");

    public static WebApplication MapDeviceManager(this WebApplication app)
    {
        var terminals = app.Services.GetRequiredService<Backoffice>().Seed.EftTerminals;
        var api = app.MapGroup("/devicesmanager/web/api");

        api.MapPost("/ReportItem/PrintDocument", (PrintDocumentRequestDto request) =>
        {
            if (request.PrinterChannel == null || request.ReportBytes is not { Length: > 0 })
                return Failure(request.PrinterChannel == null ? "No printer channel given." : "The document is empty.");
            var text = new StringBuilder($"{request.FileName} · printer channel {request.PrinterChannel} · {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n\n");
            text.Append(Encoding.UTF8.GetString(request.ReportBytes)).Append('\n');
            var fiscal = request.PrintFiscalData;
            if (fiscal?.Signature != null) text.Append($"\nSignature: {fiscal.Signature}\n");
            if ((fiscal?.QRCode ?? fiscal?.EIPResult?.QRCode) is { } qr) text.Append($"QR: {qr}\n");
            if (fiscal?.EIPResult?.UID != null) text.Append($"UID: {fiscal.EIPResult.UID} MARK: {fiscal.EIPResult.Mark}\n");
            Write($"ch{request.PrinterChannel}-{Path.GetFileNameWithoutExtension(request.FileName)}", text.ToString());
            return Success(null);
        });

        api.MapPost("/FiscalSignature/SignDocument", (SignDocumentRequestDto request) =>
        {
            if (request.TextToSign is not { Length: > 0 })
                return Failure("There is no text to sign.");
            var signature = Convert.ToHexString(SHA256.HashData(request.TextToSign));
            var serial = $"FS{request.FiscalSignChannel:00}-{Interlocked.Increment(ref _signed):000000}";
            var e = request.ELine;
            var aText = e == null ? "" : $"{e.TIN};{e.InvoiceType};{e.DocSeries};{e.DocNumber};{e.OfficialDateTime:yyyyMMddHHmm};{e.Total:0.00};{e.Currency}";
            return Success(new FiscalSignInfoResponseDto
            {
                Serial = serial, Signature = signature, Result = "OK",
                QRCode = $"{e?.TIN};{e?.DocSeries};{e?.DocNumber};{e?.Total:0.00};{signature[..16]}",
                AText = aText, BText = $"{serial};{signature}", AFileName = $"{serial}_a.txt", BFileName = $"{serial}_b.txt",
            });
        });

        api.MapPost("/FiscalPrinter/PrintToFiscal", (PrintToFiscalPrinterRequestDto request) =>
        {
            if (string.IsNullOrEmpty(request.DataSet))
                return Results.BadRequest("There is nothing to print on the fiscal printer.");
            Write($"fiscal{request.FiscalPrinterChannel}", $"{request.PrintDomain} · fiscal printer {request.FiscalPrinterChannel} · {DateTime.Now:yyyy-MM-dd HH:mm:ss}\n\n{request.DataSet}\n");
            return Success(null);
        });

        api.MapGet("/EFTPos/GetAvailableDevices", () => Results.Json(new { Data = terminals }, Pascal));

        api.MapPost("/EFTPos/PerformEftPosTransaction", (EftTransactionRequestDto request) =>
        {
            var terminal = terminals.FirstOrDefault(t => t.Channel == request.EFTPosChannel);
            JsonNode? parsed = null;
            try { parsed = JsonNode.Parse(request.DataSet ?? ""); } catch (JsonException) { }
            if (parsed is not JsonObject data)
                return Results.BadRequest("The transaction data set is not a JSON object.");
            decimal Number(string key) => decimal.TryParse(data[key]?.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var v) ? v : 0;
            var amount = Number("Amount");
            var declined = terminal == null || Math.Abs(amount * 100 % 100) == 13;
            var message = terminal == null ? $"No terminal on channel {request.EFTPosChannel}." : declined ? "DECLINED" : "APPROVED";
            var n = Interlocked.Increment(ref _transactions);
            var id = $"TX-{n}";
            var code = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(id + request.DataSet)));
            var result = new EftTransResultDto
            {
                Success = !declined, ResponseCode = declined ? "05" : "00", ResultCode = declined ? "1" : "0", ResultMessage = message,
                Device = terminal?.TerminalID, Amount = amount + Number("Tip"), TransactionID = id, TimeStamp = DateTime.Now.ToString("s"),
                Card = declined ? null : "************" + code[..4], CardType = declined ? null : "CREDIT", Bank = terminal?.Device,
                AuthorizationCode = declined ? null : code[4..10], BatchNo = "1", Number = $"{n}", ReferenceNumber = $"R-{n}",
                ProviderSignature = declined ? null : code, EcrID = data["SourceTransId"]?.ToString(),
            };
            return Results.Json(new EftCalneniaDevManagerResponse
            {
                DeviceManagerID = "DM1", TransactionID = id, Data = result,
                Status = new() { ResponseCode = result.ResponseCode, ResultCode = result.ResultCode, ResultMessage = message },
            }, Pascal);
        });
        return app;
    }

    // The app reads replies with Newtonsoft, partly through case-sensitive JObject lookups: keep the names as declared.
    static readonly JsonSerializerOptions Pascal = new(JsonSerializerDefaults.Web) { PropertyNamingPolicy = null };
    static IResult Success(object? data) => Results.Json(new DeviceManagerResponseDto { Success = true, DeviceManagerID = "DM1", Data = data }, Pascal);
    static IResult Failure(string error) => Results.Json(new DeviceManagerResponseDto { Success = false, DeviceManagerID = "DM1", Errors = [error] }, Pascal);

    static void Write(string name, string text)
    {
        Directory.CreateDirectory(Printouts);
        var safe = string.Concat(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
        File.WriteAllText(Path.Combine(Printouts, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref _printed):0000}-{safe}.txt"), text);
    }
}
