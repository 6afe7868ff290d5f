// Stands in for the back-office server's documents and printing (PDAServer, PrintForms, PrintFormsExt logic):
// prep-centre tickets, course firing, the unofficial check, order/receipt documents with their lines, totals
// and VAT analysis rendered as text for the device manager, the fiscal signature embedded on request, the
// fiscal-printer data set, and the e-invoicing provider (EIP) transmission. A document's authentication mode
// follows its section: receipt series EIP -> 2, fiscal signature -> 1, IsReceiptSeriesFiscalPrinter (a seed field
// only this server reads) -> 3, else 0. The EIP stand-in transmits a document at once, and rejects it when the
// customer's TIN fails the Greek TIN check digit; a rejected document is kept as failed
// (OrderSelectionAndGetFailedEIPDocsAction) until it is printed and sent later.
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Server;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

public class DocLine
{
    public string? LineId { get; set; }
    public string Text { get; set; } = "";
    public decimal Qty { get; set; }
    public decimal Price { get; set; }
    public decimal Total { get; set; }
    public decimal Vat { get; set; }
}

public class Doc
{
    public string Id { get; set; } = "";
    public string Code { get; set; } = "";
    public string Title { get; set; } = "";
    public short CmdType { get; set; }
    public string? SeriesId { get; set; }
    public string OrderId { get; set; } = "";
    public string SectionId { get; set; } = "";
    public string? CashierId { get; set; }
    public string? CustomerId { get; set; }
    public DateTime Date { get; set; }
    public List<DocLine> Lines { get; set; } = new();
    public List<string> Notes { get; set; } = new();
    public decimal Total { get; set; }
    public AuthModeEnum Mode { get; set; }
    public bool AwaitingPayment { get; set; }
    public bool Void { get; set; }
    public bool IsPrinted { get; set; }
    public string? Signature { get; set; }
    public string? QRCode { get; set; }
    public string? Uid { get; set; }
    public long Mark { get; set; }
    public string? EipError { get; set; }
    public bool DelayedSend { get; set; }
    public bool EipFailed => Mode == AuthModeEnum.EIP && !AwaitingPayment && !Void && Uid == null && !DelayedSend;
}

public partial class Payments(Backoffice bo)
{
    Seed Seed => bo.Seed;
    Orders Orders => bo.Orders;
    public List<Doc> Docs { get; } = new();
    readonly Dictionary<string, int> _numbers = new();
    long _mark = 400000000000;
    static string Fmt(decimal v) => v.ToString("0.00", CultureInfo.InvariantCulture);

    public void Register(Dictionary<string, Func<Call, object?>> h)
    {
        h["PrintPrepCenterPDANew"] = c => { var o = Orders.Merge(c.Arg(0)); return SendToPrep(o, c, c.Str(4)); };
        h["PrintPasoPDANew"] = c => FireCourse(Orders.Merge(c.Arg(0)), c.Str(4), c);
        h["PrintUnofficialPDANew"] = c => Unofficial(Orders.Merge(c.Arg(0)));
        h["TransformPDAOrder"] = c => Transform(Orders.Merge(c.Arg(0)), c.Str(1), c.Get<bool>(4), c);
        h["UpdateTouchDocIsPrinted"] = c => { if (Docs.FirstOrDefault(d => d.Id == c.Str(0)) is { } d) d.IsPrinted = true; return true; };
        h["TouchEmbedSignatureToReport"] = c => EmbedSignature(c.Arg(0));
        h["PrintTouchDocToFiscalSystem"] = c => FiscalPrinterData(c.Str(0));
        h["GetPrintResultsByDocID"] = c => (c.Get<List<string>>(0) ?? new()).Select(DocOrError).ToDictionary(d => d.Id, d => new List<PrintServerWebResultDto> { PrintResult(d, offline: true) });
        h["GetForcePrintResultsByDocID"] = c => { foreach (var t in c.Arg(0)) DocOrError((string?)t["Item1"]).DelayedSend = true; return new JObject(); };
        h["OrderSelectionAndGetFailedEIPDocsAction"] = c => new JObject { ["Item1"] = JToken.FromObject(Orders.Recalc(Orders.Get(c.Str(1))), Json.Serializer), ["Item2"] = FailedDocs(c.Str(1)) };
        RegisterPayments(h);
    }

    Doc DocOrError(string? id) => Docs.FirstOrDefault(d => d.Id == id) ?? throw new ServerError($"Unknown document {id}");
    SectionsSetupDto Setup(string sectionId) => (Seed.Section(sectionId) ?? throw new ServerError($"Unknown section {sectionId}")).Setup.ToObject<SectionsSetupDto>(Json.Serializer)!;
    string? TableCode(string? tableId) => Seed.Sections.SelectMany(s => s.Tables).FirstOrDefault(t => t.Id == tableId)?.Code;
    string TableCode(Order o) => TableCode(o.TableId) ?? o.TableId;
    static string Local(HttpContext http) => $"{http.Connection.LocalIpAddress?.MapToIPv4()}:{http.Connection.LocalPort}";

    // ---------------------------------------------------------------- prep centres

    SeedPrepCenter? PrepCenterOf(Order o, PDAOrderLineEntryDto l)
    {
        var main = l.LinkedLineID == null ? l : o.Lines.FirstOrDefault(p => p.ID == l.LinkedLineID) ?? l;
        var category = Seed.Category(Seed.Item(main.ItemID)?.CategoryId);
        return Seed.PrepCenters.FirstOrDefault(p => p.Id == category?.PrepCenter);
    }

    string Specifics(PDAOrderLineEntryDto l) => string.Concat(l.SpecificsPerEntryLines.Select(s =>
        Seed.SpecificGroups.SelectMany(g => g.Options).FirstOrDefault(x => x.Id == s.RocpID || x.Id == s.RocsID)?.Description is { } option && option != s.Notes
            ? $"\n      * {option}{(string.IsNullOrEmpty(s.Notes) ? "" : $" ({s.Notes})")}" : $"\n      * {s.Notes}"));

    static PrepCentersResultDto Ticket(SeedPrepCenter pc, Call c, string name, string text) => new()
    {
        PrinterName = pc.PrinterName, PrinterAddress = pc.PrinterAddress ?? Local(c.Http), Channel = pc.Channel,
        DocsToPrint = [new PrintServerWebResultDto { Filename = $"{pc.PrinterName}-{name}.txt", Stream = Encoding.UTF8.GetBytes(text), AuthenticationMode = AuthModeEnum.None }],
    };

    /// <summary>One ticket per prep centre for the main lines not yet sent (with their add-ons and specifics); every
    /// unsent line is then flagged sent. <paramref name="movedFrom"/> is the old table after a transfer.</summary>
    public List<PrepCentersResultDto> SendToPrep(Order o, Call c, string? movedFrom = null)
    {
        var unsent = o.Lines.Where(l => l.IsSentToPrepCenter != 1).ToList();
        var result = new List<PrepCentersResultDto>();
        var from = TableCode(movedFrom);
        foreach (var group in unsent.Where(l => l.LinkedLineID == null).GroupBy(l => PrepCenterOf(o, l)).Where(g => g.Key != null))
        {
            var text = new StringBuilder($"{group.Key!.PrinterName}\nTable {TableCode(o)} · order {o.Dto.OrderNo} · {bo.CashierName(o.Dto.CashID)}\n{DateTime.Now:yyyy-MM-dd HH:mm}\n");
            if (from != null) text.Append($"Moved from table {from}\n");
            text.Append('\n');
            foreach (var course in group.GroupBy(l => l.RsmcID).OrderBy(g => Seed.Courses.FirstOrDefault(k => k.Id == g.Key)?.DisplayOrder ?? 99))
            {
                text.Append($"-- {Seed.Courses.FirstOrDefault(k => k.Id == course.Key)?.Name ?? "No course"} --\n");
                foreach (var l in course)
                {
                    text.Append($"{l.AQty:0.##} x {l.ItemDescription}{(l.Seat > 0 ? $" (seat {l.Seat})" : "")}{Specifics(l)}\n");
                    foreach (var a in o.AddOns(l)) text.Append($"      + {a.ItemDescription}{Specifics(a)}\n");
                }
            }
            result.Add(Ticket(group.Key, c, $"{TableCode(o)}-{o.Dto.OrderNo}", text.ToString()));
        }
        foreach (var l in unsent) { l.IsSentToPrepCenter = 1; l.Color = 1; }
        return result;
    }

    /// <summary>"Fire course X" tickets to the prep centres that prepare sent lines of that course.</summary>
    JObject FireCourse(Order o, string? courseId, Call c)
    {
        var course = Seed.Courses.FirstOrDefault(k => k.Id == courseId) ?? throw new ServerError($"Unknown course {courseId}");
        var lines = o.Lines.Where(l => l.LinkedLineID == null && l.RsmcID == course.Id && l.IsSentToPrepCenter == 1).ToList();
        if (lines.Count == 0) throw new ServerError($"No {course.Name} has been sent to the kitchen yet");
        var tickets = lines.GroupBy(l => PrepCenterOf(o, l)).Where(g => g.Key != null).Select(g =>
            Ticket(g.Key!, c, $"fire-{course.Code}-{TableCode(o)}", $"{g.Key!.PrinterName}\nFIRE COURSE: {course.Name}\nTable {TableCode(o)} · order {o.Dto.OrderNo}\n{DateTime.Now:yyyy-MM-dd HH:mm}\n\n"
                + string.Concat(g.Select(l => $"{l.AQty:0.##} x {l.ItemDescription}\n")))).ToList();
        foreach (var l in lines) l.PrepCommand = 1;
        return new JObject { ["Item1"] = JToken.FromObject(Orders.Recalc(o), Json.Serializer), ["Item2"] = JToken.FromObject(tickets, Json.Serializer) };
    }

    // ---------------------------------------------------------------- documents

    List<DocLine> LinesOf(Order o, IEnumerable<PDAOrderLineEntryDto> lines) => lines.Select(l => new DocLine
    {
        LineId = l.ID, Text = (l.LinkedLineID == null ? "" : "  + ") + l.ItemDescription, Qty = l.AQty ?? 0, Price = l.Price ?? 0,
        Total = l.TTotalVal ?? 0, Vat = Orders.VatRate(l),
    }).ToList();

    /// <summary>A new document of the order, numbered in its series.</summary>
    public Doc NewDoc(Order o, string title, short cmdType, string? seriesId, List<DocLine> lines, decimal? total = null)
    {
        var setup = Setup(o.SectionId);
        seriesId ??= "ser";
        _numbers[seriesId] = _numbers.GetValueOrDefault(seriesId) + 1;
        var doc = new Doc
        {
            Id = Guid.NewGuid().ToString(), Code = $"{seriesId.Replace("ser-", "").ToUpperInvariant()}-{_numbers[seriesId]:000000}", Title = title, CmdType = cmdType,
            SeriesId = seriesId, OrderId = o.Dto.ID, SectionId = o.SectionId, CashierId = o.Dto.CashID, CustomerId = o.CustomerId, Date = DateTime.Now,
            Lines = lines, Total = total ?? lines.Sum(l => l.Total),
            Mode = setup.IsReceiptSeriesEIP ? AuthModeEnum.EIP : setup.IsReceiptSeriesFiscalSignature ? AuthModeEnum.FiscalSignature
                : (bool?)Seed.Section(o.SectionId)!.Setup["IsReceiptSeriesFiscalPrinter"] == true ? AuthModeEnum.FiscalPrinter : AuthModeEnum.None,
        };
        Docs.Add(doc);
        return doc;
    }

    /// <summary>Net and VAT per rate; a document total other than its lines' (a part payment) is spread by rate.</summary>
    static List<(decimal Rate, decimal Net, decimal Vat)> VatAnalysis(Doc d)
    {
        var linesTotal = d.Lines.Sum(l => l.Total);
        var factor = linesTotal == 0 ? 0 : d.Total / linesTotal;
        return d.Lines.GroupBy(l => l.Vat).OrderByDescending(g => g.Key).Select(g =>
        {
            var gross = Orders.Round(g.Sum(l => l.Total) * factor);
            var net = Orders.Round(gross / (1 + g.Key / 100));
            return (g.Key, net, gross - net);
        }).ToList();
    }

    /// <summary>The EIP stand-in: transmits the document, or rejects it for a customer TIN that fails the check digit.</summary>
    void Transmit(Doc d)
    {
        if (d.Mode != AuthModeEnum.EIP) return;
        var tin = Seed.Customer(d.CustomerId)?.TIN;
        if (tin != null && !ValidTin(tin)) { d.EipError = $"Invalid counterpart TIN {tin}"; return; }
        d.Uid = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes($"{Seed.Company.TIN}|{d.Code}|{d.Date:O}|{d.Total}")));
        d.Mark = ++_mark;
        d.EipError = null;
        d.QRCode = $"https://eip.example/invoice?uid={d.Uid}&mark={d.Mark}";
    }

    static bool ValidTin(string tin)
    {
        if (tin.Length != 9 || !tin.All(char.IsAsciiDigit)) return false;
        var sum = 0;
        for (int i = 0; i < 8; i++) sum += (tin[i] - '0') << (8 - i);
        return sum % 11 % 10 == tin[8] - '0';
    }

    public string Render(Doc d)
    {
        var o = Orders.All.FirstOrDefault(x => x.Dto.ID == d.OrderId);
        var t = new StringBuilder($"{Seed.Company.Name}\nTIN {Seed.Company.TIN}\n\n{d.Title} {d.Code}\n{d.Date:yyyy-MM-dd HH:mm}");
        if (o != null) t.Append($" · table {TableCode(o)} · order {o.Dto.OrderNo}");
        t.Append($"\nCashier: {bo.CashierName(d.CashierId)}\n");
        if (Seed.Customer(d.CustomerId) is { } k) t.Append($"Customer: {k.Name}{(k.TIN == null ? "" : $" · TIN {k.TIN}")}\n");
        t.Append('\n');
        foreach (var l in d.Lines) t.Append($"{l.Qty,6:0.##} x {l.Text,-24} {Fmt(l.Price),8} {Fmt(l.Total),9}  {l.Vat:0}%\n");
        if (d.Total != d.Lines.Sum(l => l.Total)) t.Append($"{"Part of the order total",-33} {Fmt(d.Lines.Sum(l => l.Total)),18}\n");
        t.Append($"\n{"TOTAL",-33} {Fmt(d.Total),18}\n\nVAT      NET      VAT\n");
        foreach (var (rate, net, vat) in VatAnalysis(d)) t.Append($"{rate,3:0}% {Fmt(net),8} {Fmt(vat),8}\n");
        foreach (var n in d.Notes) t.Append(n).Append('\n');
        if (d.EipError != null) t.Append($"\nNOT TRANSMITTED: {d.EipError}\n");
        if (d.Signature != null) t.Append($"\nSignature {d.Signature}\n{d.QRCode}\n");
        return t.ToString();
    }

    FiscalELineDto ELine(Doc d)
    {
        var vat = VatAnalysis(d);
        decimal Net(decimal r) => vat.Where(v => v.Rate == r).Sum(v => v.Net);
        decimal Vat(decimal r) => vat.Where(v => v.Rate == r).Sum(v => v.Vat);
        return new FiscalELineDto
        {
            TIN = Seed.Company.TIN, CustomerTIN = Seed.Customer(d.CustomerId)?.TIN, OfficialDateTime = d.Date, InvoiceType = d.CmdType == 2 ? "8.6" : "11.1",
            DocSeries = d.SeriesId, DocNumber = d.Code, ANetValue = Net(24), BNetValue = Net(13), CNetValue = Net(6), DNetValue = Net(17),
            ENetValue = vat.Where(v => v.Rate is not (24 or 13 or 6 or 17)).Sum(v => v.Net), AVAT = Vat(24), BVAT = Vat(13), CVAT = Vat(6), DVAT = Vat(17),
            Total = d.Total, Currency = "EUR",
        };
    }

    /// <summary>The document as the app prints it, by its authentication mode.</summary>
    public PrintServerWebResultDto PrintResult(Doc d, bool offline = false)
    {
        var setup = Setup(d.SectionId);
        var r = new PrintServerWebResultDto
        {
            Filename = $"{d.Code}.txt", Stream = Encoding.UTF8.GetBytes(Render(d)), AuthenticationMode = d.Mode, DocID = d.Id,
            IsFiscal = (short)(d.Mode == AuthModeEnum.None ? 0 : 1),
        };
        if (d.Mode == AuthModeEnum.EIP)
            r.FiscalDataForWeb = new PrintFiscalDataForWebDto { FiscalData = new PrintFiscalDataDto { QRCode = d.QRCode, EIPResult = new poEIPResult
            {
                ProviderID = "104", UID = d.Uid, Mark = d.Mark, QRCode = d.QRCode, ErrorMessages = d.EipError, PrintOffline = offline, Status = (short)(d.Uid == null ? 1 : 0),
            } } };
        if (d.Mode is AuthModeEnum.FiscalSignature or AuthModeEnum.FiscalPrinter)
        {
            r.PrintDocType = new PrintDocTypesDto { Code = d.SeriesId!, Description = d.Title, IsFiscal = 1, FiscalSignChannel = FiscalSignChannel(d.SectionId), AuthenticationMode = (short)d.Mode };
            r.FiscalDataForWeb = new PrintFiscalDataForWebDto { FiscalData = new PrintFiscalDataDto(), TextToSign = Encoding.UTF8.GetBytes(Render(d)), ELine = ELine(d) };
            r.Data = JsonConvert.SerializeObject(new { d.Code, d.Title, d.Date, d.Total, d.Lines });
        }
        return r;
    }

    short FiscalSignChannel(string sectionId) => (short?)Seed.Section(sectionId)?.Setup["FiscalSignChannel"] ?? 1;

    /// <summary>Keeps the signature the device gave and answers the document re-rendered with it.</summary>
    byte[] EmbedSignature(JToken result)
    {
        var d = DocOrError((string?)result["DocID"]);
        var fiscal = result["FiscalDataForWeb"]?["FiscalData"];
        d.Signature = (string?)fiscal?["Signature"] ?? throw new ServerError("The document has no signature");
        d.QRCode = (string?)fiscal?["QRCode"];
        return Encoding.UTF8.GetBytes(Render(d));
    }

    /// <summary>The latest document of the order as the fiscal printer's data set.</summary>
    PrintServerWebResultDto FiscalPrinterData(string? orderId)
    {
        var d = Docs.LastOrDefault(x => x.OrderId == orderId && !x.Void) ?? throw new ServerError("The order has no document to print");
        return new PrintServerWebResultDto
        {
            DocID = d.Id, Filename = $"{d.Code}.txt", AuthenticationMode = AuthModeEnum.FiscalPrinter, IsFiscal = 1,
            PrintDocType = new PrintDocTypesDto { Code = d.SeriesId!, Description = d.Title, IsFiscal = 1, FiscalSignChannel = FiscalSignChannel(d.SectionId) },
            Data = JsonConvert.SerializeObject(new { d.Code, d.Title, d.Date, d.Total, d.Lines, Vat = VatAnalysis(d).Select(v => new { v.Rate, v.Net, v.Vat }) }),
        };
    }

    /// <summary>The pro-forma check of the whole order (not a fiscal document, not kept).</summary>
    JObject Unofficial(Order o)
    {
        Orders.Recalc(o);
        var d = new Doc
        {
            Id = "", Code = $"{TableCode(o)}-{o.Dto.OrderNo}", Title = "CHECK (not a receipt)", OrderId = o.Dto.ID, SectionId = o.SectionId, CashierId = o.Dto.CashID,
            CustomerId = o.CustomerId, Date = DateTime.Now, Lines = LinesOf(o, o.Lines), Total = o.Dto.RunTotal ?? 0,
        };
        if (o.Dto.TotalPayment is > 0) d.Notes.Add($"Paid {Fmt(o.Dto.TotalPayment.Value)} · balance {Fmt(o.Dto.BalanceDue ?? 0)}");
        var print = new PrintServerWebResultDto { Filename = $"CHECK-{d.Code}.txt", Stream = Encoding.UTF8.GetBytes(Render(d)), AuthenticationMode = AuthModeEnum.None };
        return new JObject { ["Item1"] = JToken.FromObject(o.Dto, Json.Serializer), ["Item2"] = JToken.FromObject(new[] { print }, Json.Serializer) };
    }

    /// <summary>Send order (isReceipt false): prep tickets and an order document for the lines no document holds yet;
    /// the order stays open. Send receipt: the rest is paid in cash, the receipt issued and the order closed. Both answer the order.</summary>
    JObject Transform(Order o, string? cashierId, bool isReceipt, Call c)
    {
        o.Dto.CashID ??= cashierId;
        var prep = SendToPrep(o, c);
        var docs = new List<PrintServerWebResultDto>();
        var result = Orders.Recalc(o);
        var setup = Setup(o.SectionId);
        if (!isReceipt)
        {
            var documented = Docs.Where(d => d.OrderId == o.Dto.ID && d.CmdType == 2 && !d.Void).SelectMany(d => d.Lines).Select(l => l.LineId).ToHashSet();
            var lines = o.Lines.Where(l => !documented.Contains(l.ID)).ToList();
            if (lines.Count > 0)
            {
                var doc = NewDoc(o, o.Dto.RunTotal < 0 ? "RETURN ORDER" : "ORDER", 2, o.Dto.RunTotal < 0 ? setup.ReturnOrderSeriesId : setup.OrderSeriesId, LinesOf(o, lines));
                Transmit(doc);
                docs.Add(PrintResult(doc));
            }
        }
        else
        {
            var cash = setup.PaymentMethods?.FirstOrDefault(m => m.Type == PaymentMethodType.Cash && !m.IsSelfConsumption && !m.IsRoomCharge) ?? throw new ServerError("The section has no cash payment method");
            if (o.Dto.BalanceDue != 0) Book(o, cash, o.Dto.BalanceDue ?? 0, null, cashierId);
            docs.Add(PrintResult(IssueReceipt(o, cash, null)));
            Close(o);
        }
        return new JObject
        {
            ["Item1"] = JToken.FromObject(result, Json.Serializer),
            ["Item2"] = JToken.FromObject(docs, Json.Serializer), ["Item3"] = JToken.FromObject(prep, Json.Serializer),
        };
    }

    JObject FailedDocs(string? orderId) => Json.Table(
        "HEID S, HECASHID S, HEBILLCSTMID S, HEDOCCODE S, DOCTYPE S, HECMDTTYPE H, HECMDTTYPESOURCE I, HEENTRYDATE T, HETTOTALVAL D, HEERRORMESSAGES S, HEEIPACTIONKIND I, ISPRINTED H",
        Docs.Where(d => d.OrderId == orderId && d.EipFailed).Select(d => new object?[]
        {
            d.Id, d.CashierId, d.CustomerId, d.Code, d.Title, d.CmdType, 0, d.Date, d.Total, d.EipError, 0, (short)(d.IsPrinted ? 1 : 0),
        }));
}
