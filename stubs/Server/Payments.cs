// Stands in for the back-office server's payment operations (PDAServer logic): payments booked to the order and
// the cashier, balance, receipts, closing the order and freeing its table; card payments on an EFT terminal
// (the terminal request prepared and signed here, the terminal's result kept, voids); the phone payment app's
// EIP payment request (receipt made first, paid or cancelled afterwards); room charge and billing on account
// (rooms and their bills from seed.json "Rooms"); the tip item.
using System.Security.Cryptography;
using System.Text;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Print;
using GalteNo.Shared.Dtos.Room;
using GalteNo.Shared.Dtos.Server;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

public class Payment
{
    public string Id { get; set; } = "";
    public string OrderId { get; set; } = "";
    public string? DocId { get; set; }
    public string MethodId { get; set; } = "";
    public decimal Amount { get; set; }
    public decimal Tip { get; set; }
    public string? EftTransId { get; set; }
    public string? CashierId { get; set; }
}

public class EftTrans
{
    public string Id { get; set; } = "";
    public string? DocId { get; set; }
    public string? TerminalID { get; set; }
    public short? Channel { get; set; }
    public short TransType { get; set; }
    public decimal Amount { get; set; }
    public decimal Tip { get; set; }
    public string SourceTransId { get; set; } = "";
    public string SessionKey { get; set; } = "";
    public string Signature { get; set; } = "";
    public string? OriginalId { get; set; }
    public string Status { get; set; } = "pending";
    public JToken? DeviceResult { get; set; }
}

public class EipRequest
{
    public string DocId { get; set; } = "";
    public string Signature { get; set; } = "";
    public string TimeStamp { get; set; } = "";
    public int Cents { get; set; }
    public string Status { get; set; } = "requested";
}

public partial class Payments
{
    public List<Payment> All { get; } = new();
    public List<EftTrans> EftTransactions { get; } = new();
    public List<EipRequest> EipRequests { get; } = new();
    int _source;

    void RegisterPayments(Dictionary<string, Func<Call, object?>> h)
    {
        h["GetResOrderPayments"] = c => Json.Table("HEID S, HERTDEID S, HERPMDID S, HEPAYAMOUNT D, HECRCRID S, HEEPTRID S",
            All.Where(p => p.OrderId == c.Str(0)).Select(p => new object?[] { p.Id, p.DocId, p.MethodId, p.Amount, p.CashierId, p.EftTransId }));
        h["AddPDAPayment"] = AddPayment;
        h["AddPDAPaymentNoTransform"] = AddPaymentNoTransform;
        h["TransformReceiptWithoutPrint"] = TransformReceiptWithoutPrint;
        h["RequestPaymentFromEIP"] = RequestPaymentFromEip;
        h["CancelPaymentFromEIP"] = c => CancelEip(c.Str(0), c.Str(1));
        h["GetDataToSendOnEftPosDevice"] = EftRequest;
        h["SaveSuccessfulEftPosTrans"] = SaveEft;
        h["GetRoomInfoPDANew"] = c => Seed.Rooms.Where(r => Matches(c.Str(1), r["RoomCode"], r["ResNo"], r["CustomerName"], r["BookerName"], r["BillNo"])).ToList();
        h["UpdateRoomInfoPDANew"] = c => AttachRoom(Orders.Merge(c.Arg(0)), c.Arg(0));
        h["GeBillingOnAccountInfoPDANew"] = c => Bills(c.Get<short>(0), c.Str(1));
        h["UpdateBillingInfoPDANew"] = c => AttachBill(Orders.Merge(c.Arg(0)), c.Arg(0));
        h["GetTipPDAItem"] = c => bo.ItemDto(Seed.Item(c.Str(0)) ?? throw new ServerError($"Unknown tip item {c.Str(0)}"), Seed.Section(c.Str(1))?.PriceListId);
    }

    // ---------------------------------------------------------------- booking

    PaymentMethodDto Method(Order o, string? id) =>
        Setup(o.SectionId).PaymentMethods?.FirstOrDefault(m => m.ID == id) ?? throw new ServerError($"Unknown payment method {id}");

    /// <summary>Records a payment of <paramref name="amount"/> (at most the balance; cash beyond it is change).</summary>
    Payment Book(Order o, PaymentMethodDto m, decimal amount, EftTrans? eft, string? cashierId, string? docId = null)
    {
        var p = new Payment
        {
            Id = "pay-" + Guid.NewGuid().ToString("N")[..10], OrderId = o.Dto.ID, DocId = docId, MethodId = m.ID!, Amount = Math.Min(amount, o.Dto.BalanceDue ?? 0),
            Tip = eft?.Tip ?? 0, EftTransId = eft?.Id, CashierId = cashierId ?? o.Dto.CashID,
        };
        All.Add(p);
        o.Dto.TotalPayment = All.Where(x => x.OrderId == o.Dto.ID).Sum(x => x.Amount);
        Orders.Recalc(o);
        if (o.Dto.BalanceDue <= 0) foreach (var l in o.Lines) l.PaidStatus = 2;
        return p;
    }

    /// <summary>The receipt (or return / self-consumption / room-charge document) of the order, listing its payments;
    /// <paramref name="doc"/> is a receipt made earlier and awaiting this payment.</summary>
    Doc IssueReceipt(Order o, PaymentMethodDto m, Doc? doc)
    {
        var s = Setup(o.SectionId);
        var ret = o.Dto.RunTotal < 0;
        var (title, series) = m.IsSelfConsumption ? (ret ? "RETURN SELF-CONSUMPTION" : "SELF-CONSUMPTION", ret ? s.ReturnDefaultSelfConsDcsrId : s.DefaultSelfConsDcsrId)
            : m.IsRoomCharge ? (ret ? "RETURN ROOM CHARGE" : "ROOM CHARGE", ret ? s.DefaultReturnRoomChargeDcsrId : s.DefaultRoomChargeDcsrId)
            : (ret ? "RETURN RECEIPT" : "RECEIPT", ret ? s.ReturnReceiptSeriesId : s.ReceiptSeriesId);
        doc ??= NewDoc(o, title, (short)(ret ? 9 : 6), series, LinesOf(o, o.Lines));
        doc.AwaitingPayment = false;
        var payments = All.Where(p => p.OrderId == o.Dto.ID && (p.DocId == null || p.DocId == doc.Id)).ToList();
        foreach (var p in payments)
        {
            p.DocId ??= doc.Id;
            var method = s.PaymentMethods?.FirstOrDefault(x => x.ID == p.MethodId)?.Name ?? p.MethodId;
            doc.Notes.Add($"Paid {method} {Fmt(p.Amount)}{(p.Tip > 0 ? $" · tip {Fmt(p.Tip)}" : "")}{(p.EftTransId == null ? "" : $" · card {EftTransactions.FirstOrDefault(t => t.Id == p.EftTransId)?.DeviceResult?["AuthorizationCode"]}")}");
        }
        if (m.IsRoomCharge)
            doc.Notes.Add($"Charged to {(o.Dto.HlblID != null ? $"bill {o.Dto.HlblID}" : $"room {o.Dto.RoomCode}")}{(o.Dto.RsrvID == null ? "" : $" · reservation {o.Dto.RsrvID}")}");
        if (doc.Uid == null) Transmit(doc);
        return doc;
    }

    void Close(Order o)
    {
        o.Closed = true;
        foreach (var d in Docs.Where(d => d.OrderId == o.Dto.ID && d.AwaitingPayment)) d.Void = true;
        PushHub.TablesChanged();
    }

    /// <summary>Lines sent with PaidStatus 2 (a split by lines) are the ones this payment pays.</summary>
    void MarkPaidLines(Order o, JToken incoming)
    {
        foreach (var j in incoming["OrderLines"] as JArray ?? new JArray())
            foreach (var line in new[] { j }.Concat(j["LinkedLines"] as JArray ?? new JArray()))
                if ((short?)line["PaidStatus"] == 2 && o.Lines.FirstOrDefault(l => l.ID == (string?)line["ID"]) is { } stored) stored.PaidStatus = 2;
    }

    bool EftSection(Order o, Call c)
    {
        var s = Setup(o.SectionId);
        return bo.Station(c.Session).IsCompany1155 && (s.IsReceiptSeriesEIP || s.IsReceiptSeriesFiscalSignature) && !string.IsNullOrEmpty(s.EftChannels);
    }

    /// <summary>Args: order, init, method, section, cashier, station, isLastPayment, closeOrder, amount, eftTransId, isSplit.</summary>
    JObject AddPayment(Call c)
    {
        var o = Orders.Merge(c.Arg(0));
        MarkPaidLines(o, c.Arg(0));
        var m = Method(o, c.Str(2));
        var balance = o.Dto.BalanceDue ?? 0;
        var amount = c.Get<decimal?>(8) ?? balance;
        if (amount == 0 && balance != 0 || Math.Abs(amount) > Math.Abs(balance) && m.Type != PaymentMethodType.Cash)
            throw new ServerError($"The amount {Fmt(amount)} does not fit the balance {Fmt(balance)}");
        if (m.IsRoomCharge && o.Dto.RoomInfo?.PosCashOnly == 1) throw new ServerError("This room pays cash only");
        if (m.IsRoomCharge && string.IsNullOrEmpty(o.Dto.RoomCode) && string.IsNullOrEmpty(o.Dto.HlblID)) throw new ServerError("No room or bill is attached to the order");
        EftTrans? eft = null;
        if (m.Type == PaymentMethodType.Card && m.EftID == null && EftSection(o, c))
        {
            eft = EftTransactions.FirstOrDefault(t => t.Id == c.Str(9) && t.Status == "ok" && t.TransType == 1)
                ?? throw new ServerError("The card payment has no approved terminal transaction");
            if (All.Any(p => p.EftTransId == eft.Id)) throw new ServerError("The terminal transaction is already booked");
        }
        var prep = SendToPrep(o, c);
        var docs = new List<PrintServerWebResultDto>();
        var paid = balance == 0 && o.Lines.Count > 0 && o.Lines.All(l => l.PaidStatus == 2); // paid before: only closing is left
        if (!paid) Book(o, m, amount, eft, c.Str(4));
        if (!paid && (c.Get<bool>(6) || o.Dto.BalanceDue <= 0))
        {
            // the receipt the terminal's sale was made for becomes the order's receipt
            var pending = Docs.FirstOrDefault(d => d.Id == eft?.DocId && d.AwaitingPayment);
            if (pending != null) (pending.Total, pending.Lines) = (o.Dto.RunTotal ?? 0, LinesOf(o, o.Lines));
            docs.Add(PrintResult(IssueReceipt(o, m, pending)));
        }
        if (c.Get<bool>(7) && o.Dto.BalanceDue <= 0) Close(o);
        else PushHub.TablesChanged();
        return new JObject { ["Item1"] = JToken.FromObject(docs, Json.Serializer), ["Item2"] = JToken.FromObject(prep, Json.Serializer) };
    }

    // ---------------------------------------------------------------- phone payment app (EIP payment request)

    /// <summary>Args: order, section, cashier, init, section setup, true. A receipt awaiting payment, not printed.</summary>
    JObject TransformReceiptWithoutPrint(Call c)
    {
        var o = Orders.Merge(c.Arg(0));
        MarkPaidLines(o, c.Arg(0));
        var prep = SendToPrep(o, c);
        var s = Setup(o.SectionId);
        var paying = o.Lines.Any(l => l.PaidStatus == 2) && o.Dto.BalanceDue > 0 ? o.Lines.Where(l => l.PaidStatus == 2).ToList() : o.Lines;
        var doc = NewDoc(o, "RECEIPT", 6, s.ReceiptSeriesId, LinesOf(o, paying), o.Dto.BalanceDue);
        doc.AwaitingPayment = true;
        doc.Uid = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(doc.Id)));
        return new JObject { ["Item1"] = JToken.FromObject(Orders.Recalc(o), Json.Serializer), ["Item2"] = doc.Id, ["Item3"] = JToken.FromObject(prep, Json.Serializer) };
    }

    string Sign(string text) => Convert.ToBase64String(HMACSHA256.HashData(Encoding.UTF8.GetBytes(Seed.Company.TIN ?? "provider"), Encoding.UTF8.GetBytes(text)));

    /// <summary>Args: docEntryId, eftId, [amount of a split step]. The signed payment request for the document.</summary>
    JObject RequestPaymentFromEip(Call c)
    {
        var d = DocOrError(c.Str(0));
        if (!d.AwaitingPayment || d.Void) throw new ServerError($"Document {d.Code} is not awaiting payment");
        if (c.Get<decimal?>(2) is { } amount) d.Total = amount;
        if (d.Total <= 0) throw new ServerError("Nothing to pay");
        var vat = VatAnalysis(d);
        int Cents(decimal v) => (int)Math.Round(v * 100);
        var r = new EipRequest { DocId = d.Id, TimeStamp = DateTime.Now.ToString("yyyyMMddHHmmss"), Cents = Cents(d.Total) };
        var net = Cents(vat.Sum(v => v.Net));
        r.Signature = Sign($"{d.Uid};;{r.TimeStamp};{r.Cents};{net};{r.Cents - net};{r.Cents};{c.Str(1)}");
        EipRequests.RemoveAll(x => x.DocId == d.Id && x.Status == "requested");
        EipRequests.Add(r);
        return new JObject
        {
            ["Signature"] = r.Signature, ["Uuid"] = d.Uid, ["TimeStamp"] = r.TimeStamp, ["NetValue"] = net, ["VatAmount"] = r.Cents - net,
            ["TotalValue"] = r.Cents, ["TerminalId"] = c.Str(1), ["DeviceId"] = c.Session.Station,
        };
    }

    /// <summary>Args: order, init, method, section, cashier, docEntryId, signature, aadeTransactionId, timeStamp, deviceId, amount, closeOrder.</summary>
    JObject AddPaymentNoTransform(Call c)
    {
        var o = Orders.Merge(c.Arg(0));
        var d = DocOrError(c.Str(5));
        var r = EipRequests.FirstOrDefault(x => x.DocId == d.Id && x.Status == "requested" && x.Signature == c.Str(6))
            ?? throw new ServerError($"No payment was requested for document {d.Code}");
        if (string.IsNullOrEmpty(c.Str(7))) throw new ServerError("The payment has no transaction id");
        r.Status = "paid";
        d.Uid = null;
        d.Notes.Add($"Card (phone app) transaction {c.Str(7)}");
        Book(o, Method(o, c.Str(2)), c.Get<decimal?>(10) ?? r.Cents / 100m, null, c.Str(4), d.Id);
        var doc = IssueReceipt(o, Method(o, c.Str(2)), d);
        if (c.Get<bool>(11) && o.Dto.BalanceDue <= 0) Close(o);
        else PushHub.TablesChanged();
        return new JObject { ["Item1"] = JToken.FromObject(new[] { PrintResult(doc) }, Json.Serializer), ["Item2"] = new JArray() };
    }

    bool CancelEip(string? docId, string? signature)
    {
        var r = EipRequests.FirstOrDefault(x => x.DocId == docId && x.Signature == signature && x.Status == "requested");
        if (r == null) return false;
        r.Status = "cancelled";
        var d = DocOrError(docId);
        d.Void = true;
        foreach (var l in Orders.All.FirstOrDefault(x => x.Dto.ID == d.OrderId)?.Lines ?? new()) if (d.Lines.Any(x => x.LineId == l.ID)) l.PaidStatus = 0;
        return true;
    }

    // ---------------------------------------------------------------- EFT terminal

    /// <summary>Args: device, order, init, section, cashier, isVoid, eftPosTransId, amount, tip, sessionKey.
    /// Reply (error, terminal request, order, source transaction id, prep tickets).</summary>
    JObject EftRequest(Call c)
    {
        var device = c.Arg(0);
        var o = Orders.Merge(c.Arg(1));
        var isVoid = c.Get<bool>(5);
        JObject Reply(string? error, JObject? ecr, List<PrepCentersResultDto>? prep = null, string? source = null) => new()
        {
            ["Item1"] = error, ["Item2"] = ecr, ["Item3"] = JToken.FromObject(Orders.Recalc(o), Json.Serializer), ["Item4"] = source,
            ["Item5"] = JToken.FromObject(prep ?? new(), Json.Serializer),
        };
        var t = new EftTrans
        {
            Id = "eft-" + Guid.NewGuid().ToString("N")[..10], TerminalID = (string?)device["TerminalID"], Channel = (short?)device["Channel"],
            SourceTransId = $"ECR-{++_source:000000}", SessionKey = c.Str(9) is { Length: > 0 } key ? key : "S-" + Guid.NewGuid().ToString("N")[..8],
        };
        List<PrepCentersResultDto>? prep = null;
        if (isVoid)
        {
            var original = EftTransactions.FirstOrDefault(x => x.Id == c.Str(6) && x.Status == "ok" && x.TransType == 1);
            if (original == null) return Reply("There is no approved card payment to void", null);
            if (All.Any(p => p.EftTransId == original.Id)) return Reply("The card payment is already booked to the order", null);
            (t.TransType, t.Amount, t.Tip, t.DocId, t.OriginalId) = (2, original.Amount, original.Tip, original.DocId, original.Id);
        }
        else
        {
            t.TransType = 1;
            t.Amount = c.Get<decimal?>(7) ?? o.Dto.BalanceDue ?? 0;
            t.Tip = c.Get<decimal?>(8) ?? 0;
            if (t.Amount <= 0 || t.Amount > (o.Dto.BalanceDue ?? 0)) return Reply($"The amount {Fmt(t.Amount)} does not fit the balance {Fmt(o.Dto.BalanceDue ?? 0)}", null);
            if (t.Tip < 0) return Reply("The tip cannot be negative", null);
            prep = SendToPrep(o, c);
            var doc = Docs.FirstOrDefault(d => d.OrderId == o.Dto.ID && d.AwaitingPayment && !d.Void && EftTransactions.Any(x => x.DocId == d.Id && x.SessionKey == t.SessionKey));
            if (doc == null)
            {
                var s = Setup(o.SectionId);
                doc = NewDoc(o, "RECEIPT", 6, s.ReceiptSeriesId, LinesOf(o, o.Lines), t.Amount);
                doc.AwaitingPayment = true;
            }
            t.DocId = doc.Id;
        }
        t.Signature = Sign($"{t.DocId};{t.SourceTransId};{Fmt(t.Amount)};{Fmt(t.Tip)};{t.TerminalID}");
        EftTransactions.Add(t);
        var originalTerminalId = EftTransactions.FirstOrDefault(x => x.Id == t.OriginalId)?.DeviceResult?["TransactionID"];
        var ecr = new JObject
        {
            ["TotalAmount"] = t.Amount + t.Tip, ["DentID"] = t.DocId, ["Signature"] = t.Signature, ["EftTransType"] = t.TransType, ["EFTPosChannel"] = t.Channel,
            ["SessionKey"] = t.SessionKey,
            ["RequestDict"] = new JObject
            {
                ["Amount"] = t.Amount, ["Tip"] = t.Tip, ["TerminalID"] = t.TerminalID, ["DentID"] = t.DocId, ["SourceTransId"] = t.SourceTransId,
                ["Signature"] = t.Signature, ["OriginalTransactionID"] = originalTerminalId,
            },
        };
        return Reply(null, ecr, prep, t.SourceTransId);
    }

    /// <summary>Args: device, previous id, terminal result, total, dentId, signature, transType, channel, sourceTransId, tip, sessionKey.</summary>
    string SaveEft(Call c)
    {
        var result = c.Arg(2);
        var t = EftTransactions.FirstOrDefault(x => x.SourceTransId == c.Str(8) && x.Status == "pending") ?? throw new ServerError($"Unknown terminal request {c.Str(8)}");
        if (result.Type != JTokenType.Object || (bool?)result["Success"] != true)
        {
            t.Status = "failed";
            throw new ServerError($"The card transaction failed: {(string?)result["ResultMessage"] ?? "no reply from the terminal"}");
        }
        t.Status = "ok";
        t.DeviceResult = result;
        if (t.TransType == 2 && EftTransactions.FirstOrDefault(x => x.Id == t.OriginalId) is { } original)
        {
            original.Status = "voided";
            if (Docs.FirstOrDefault(d => d.Id == original.DocId && d.AwaitingPayment) is { } doc) doc.Void = true;
        }
        return t.Id;
    }

    // ---------------------------------------------------------------- rooms and bills

    static bool Matches(string? filter, params JToken?[] fields) =>
        string.IsNullOrWhiteSpace(filter) || fields.Any(f => ((string?)f)?.Contains(filter.Trim(), StringComparison.OrdinalIgnoreCase) == true);

    void SetCustomer(Order o, string? customerId)
    {
        var k = Seed.Customer(customerId) ?? Seed.Customer((string?)Seed.Section(o.SectionId)?.Setup["DefaultCstmId"]);
        o.CustomerId = k?.Id;
        o.Dto.CustomerStr = k?.Name;
    }

    /// <summary>Attaches the room of the reservation sent on the order, or detaches it when RoomCode is empty.</summary>
    PDAOrderEntryDto AttachRoom(Order o, JToken incoming)
    {
        var code = (string?)incoming["RoomCode"];
        var room = string.IsNullOrEmpty(code) ? null : Seed.Rooms.FirstOrDefault(r => (string?)r["RoomCode"] == code) ?? throw new ServerError($"Unknown room {code}");
        o.Dto.RoomCode = room == null ? null : code;
        o.Dto.RsrvID = room == null ? null : (string?)incoming["RsrvID"] ?? (string?)room["ResId"];
        o.Dto.HlblID = null;
        o.Dto.RoomInfo = room?.ToObject<RoomInfoDto>(Json.Serializer)!;
        SetCustomer(o, (string?)incoming["CurrentCustomerId"]);
        return Orders.Recalc(o);
    }

    /// <summary>The rooms' house-ledger bills; searchBy 0 bill no, 1 customer, 2 group, 3 event (bill name).</summary>
    JObject Bills(short searchBy, string? filter) => Json.Table("billID S, BillNO S, BillCustomer S, billCustomerID S, GroupGuest S, BillName S, Room S, MealPlan S",
        Seed.Rooms.Where(r => Matches(filter, searchBy switch { 0 => r["BillNo"], 1 => r["CustomerName"], 2 => r["BookerName"], _ => r["BillName"] }))
            .Select(r => new object?[] { "hl-" + r["BillNo"], (string?)r["BillNo"], (string?)r["CustomerName"], (string?)r["CustomerId"], (string?)r["BookerName"], (string?)r["BillName"], (string?)r["RoomCode"], (string?)r["MealPlanCode"] }));

    PDAOrderEntryDto AttachBill(Order o, JToken incoming)
    {
        var id = (string?)incoming["HlblID"];
        var room = Seed.Rooms.FirstOrDefault(r => "hl-" + r["BillNo"] == id) ?? throw new ServerError($"Unknown bill {id}");
        o.Dto.HlblID = id;
        o.Dto.RoomCode = (string?)room["RoomCode"];
        o.Dto.RsrvID = (string?)room["ResId"];
        o.Dto.RoomInfo = room.ToObject<RoomInfoDto>(Json.Serializer)!;
        o.Dto.RoomInfo.PosCashOnly = 0;
        SetCustomer(o, (string?)incoming["CurrentCustomerId"]);
        return Orders.Recalc(o);
    }
}
