// Stands in for the back-office server's order store and order operations (PDAServer logic):
// orders with flat lines (add-ons linked by LinkedLineID), merged from what the app sends and
// recomputed from the seed data (prices, units, courses, VAT per line).
using System.Globalization;
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Specifics;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

public class Order
{
    public PDAOrderEntryDto Dto { get; set; } = new();
    public string TableId { get; set; } = "";
    public string SectionId { get; set; } = "";
    public DateTime OpenedAt { get; set; }
    public string? CustomerId { get; set; }
    public bool Closed { get; set; }
    public List<PDAOrderLineEntryDto> Lines => Dto.OrderLines;
    public IEnumerable<PDAOrderLineEntryDto> AddOns(PDAOrderLineEntryDto line) => Lines.Where(l => l.LinkedLineID == line.ID);
}

public class Orders(Backoffice bo)
{
    const int D = 2;
    Seed Seed => bo.Seed;
    int _nextNo = 1;
    public List<Order> All { get; } = new();

    public IEnumerable<Order> OpenOn(string tableId) => All.Where(o => !o.Closed && o.TableId == tableId).OrderBy(o => o.OpenedAt);
    public Order Get(string? id) => All.FirstOrDefault(o => o.Dto.ID == id && !o.Closed) ?? throw new ServerError("The order no longer exists");
    string _tablesShown = "";

    /// <summary>After each operation: when what the tables pages show of the open orders changed (opened, closed, moved,
    /// merged, deleted, covers, total, customer), the push hub tells every open tables page to reload.</summary>
    public void NotifyIfTablesChanged()
    {
        var shown = string.Join(";", All.Where(o => !o.Closed).Select(o => $"{o.Dto.ID} {o.TableId} {o.Dto.ResCovers} {o.Dto.RunTotal} {o.Dto.CustomerStr}"));
        if (shown == _tablesShown) return;
        _tablesShown = shown;
        PushHub.TablesChanged();
    }
    public static decimal Round(decimal v) => Math.Round(v, D, MidpointRounding.AwayFromZero);
    static string Fmt(decimal? v) => (v ?? 0).ToString("0.00", CultureInfo.InvariantCulture);
    public decimal VatRate(PDAOrderLineEntryDto line) => Seed.Item(line.ItemID)?.Vat ?? 0;
    SeedItem ItemOrError(string? id) => Seed.Item(id) ?? throw new ServerError($"Unknown item {id}");

    public void Register(Dictionary<string, Func<Call, object?>> h)
    {
        h["CreateNewOrderSelection"] = c => Recalc(Create(c.Str(3), c.Str(1), c.Str(2)));
        h["OrderSelectionAction"] = c => Recalc(Get(c.Str(1)));
        h["RestoreOrderPDANew"] = c => Recalc(Get(c.Str(0)));
        h["GetOrCreateRetEntry"] = c => { var o = Merge(c.Arg(0)); o.Dto.Locked = 0; return o.Dto.ID; };
        h["GetOrCreateRetEntryAndRestore"] = c => Recalc(Merge(c.Arg(0)));
        h["OpenNewOrderPDANew"] = c => { var o = Merge(c.Arg(0)); return Recalc(Create(c.Str(2), c.Str(3) ?? o.TableId, c.Str(4))); };
        h["DeleteEmptyOrderPDANew"] = c => DeleteIfEmpty(Merge(c.Arg(0)));
        h["ChangeLinesQtyPDANew"] = c => ChangeQty(Merge(c.Arg(1)), c.Get<decimal>(0), Listed(c.Arg(5), true));
        h["ChangeLinesPricePDANew"] = c => ChangePrice(Merge(c.Arg(1)), c.Str(0), Listed(c.Arg(5)));
        h["AllowItemChangePrice"] = c => ItemOrError(c.Str(0)).ChangePrice == 1;
        h["SetItemDiscountPDANew"] = c => SetItemDiscount(Merge(c.Arg(2)), c.Get<bool>(0), c.Get<decimal>(1), Listed(c.Arg(6)));
        h["SetOrderDiscountPDANew"] = c => SetOrderDiscount(Merge(c.Arg(2)), c.Get<decimal>(0), c.Get<bool>(1));
        h["SetLineCoursePDANew"] = c => SetCourse(Merge(c.Arg(1)), c.Str(0), Listed(c.Arg(5)));
        h["SetLineAlterMUPDANew"] = c => SetUnit(Merge(c.Arg(5)), c.Str(0), c.Str(2), c.Str(4), Listed(c.Arg(9)));
        h["ChangeLineSeatPDANew"] = c => ChangeSeat(c.Str(0), c.Get<int>(1));
        h["SetOrderSpecificsPDANew"] = c => SetSpecifics(Merge(c.Arg(0)), c.Arg(4));
        h["UpdateOrderRemarksPDANew"] = c => { Get(c.Str(1)).Dto.Remarks = c.Str(0); return true; };
        h["UpdateResCoversPDANew"] = c => SetCovers(Get(c.Str(0)), c.Get<int>(1));
        h["ChangeOrderCustomerPDANew"] = c => ChangeCustomer(Merge(c.Arg(0)), c.Str(3));
        h["ChangeOrderPriceListPDANew"] = c => ChangePriceList(Merge(c.Arg(0)), c.Str(4));
        h["ChangeOrderTablePDANew"] = c => MoveToTable(Merge(c.Arg(0)), c.Str(4));
        h["MergeOrdersPDANew"] = c => MergeOrders(c.Arg(0), c.Str(4), c.Str(5));
        h["GetPDASingleItemItem"] = c => SingleItem(c.Str(0), c.Str(2), c.Str(3), c.Str(6));
        h["GetItemAlterInfos"] = c => AlterInfos(ItemOrError(c.Str(0)));
        h["GetPDAItemSpecifics"] = c => ItemSpecifics(ItemOrError(c.Str(0)), c.Str(2));
        h["GetPriceListsPDANew"] = c => PriceLists(c.Get<List<string>>(2));
        h["GetCustomersPDANew"] = c => Customers(c.Str(0), c.Get<int?>(1) ?? 50);
    }

    // ---------------------------------------------------------------- store

    public Order Create(string? sectionId, string? tableId, string? cashierId)
    {
        var section = bo.Seed.Section(sectionId) ?? throw new ServerError($"Unknown section {sectionId}");
        if (section.Tables.All(t => t.Id != tableId)) throw new ServerError($"Unknown table {tableId}");
        var priceListId = section.PriceListId;
        var customer = Seed.Customer((string?)section.Setup["DefaultCstmId"]);
        var order = new Order
        {
            TableId = tableId!, SectionId = section.Id, OpenedAt = DateTime.Now, CustomerId = customer?.Id,
            Dto = new PDAOrderEntryDto
            {
                ID = Guid.NewGuid().ToString(), OrderNo = _nextNo++,
                DcsrID = (string?)section.Setup["OrderSeriesId"] ?? (string?)section.Setup["DefaultRestDcsrId"],
                PricelistID = priceListId, PricelistName = Seed.PriceList(priceListId)?.Name,
                CurrentCustomerId = customer?.Id, CustomerStr = customer?.Name, CashID = cashierId, BUID = (string?)section.Setup["BUId"],
                ResCovers = 0, AllowToGoOnItems = true, ValueDecimals = D, Locked = 0, CashierOrderLock = 0, Remarks = "",
                TotalPayment = 0, OrderLines = new(),
            },
        };
        All.Add(order);
        return order;
    }

    /// <summary>The lines the app sent, flattened: nested add-ons get LinkedLineID = their parent.</summary>
    static List<JObject> Flatten(JToken? lines, string? parentId = null)
    {
        var result = new List<JObject>();
        foreach (var line in (lines as JArray ?? new JArray()).OfType<JObject>())
        {
            if (parentId != null) line["LinkedLineID"] = parentId;
            result.Add(line);
            result.AddRange(Flatten(line["LinkedLines"], (string?)line["ID"]));
        }
        return result;
    }

    static PDAOrderLineEntryDto ToLine(JObject j)
    {
        var copy = (JObject)j.DeepClone();
        foreach (var name in new[] { "LinkedLines", "TTotalVal", "TTotalValStr", "AQtyStr", "PriceStr" }) copy.Remove(name);
        var line = copy.ToObject<PDAOrderLineEntryDto>(Json.Serializer)!;
        line.ID ??= Guid.NewGuid().ToString();
        return line;
    }

    /// <summary>Ids of the lines the app listed; their nested add-ons only when <paramref name="withAddOns"/>.</summary>
    static List<string> Listed(JToken lines, bool withAddOns = false) =>
        (withAddOns ? Flatten(lines?.DeepClone()) : (lines as JArray ?? new JArray()).OfType<JObject>().ToList())
            .Select(l => (string?)l["ID"]).OfType<string>().Distinct().ToList();

    /// <summary>The specifics sent with a line, owned by the stored line <paramref name="lineId"/>.</summary>
    static List<PDASpecificsPerEntryLineDto> SpecificsOf(PDAOrderLineEntryDto sent, string? lineId) =>
        (sent.SpecificsPerEntryLines ?? new()).Select(s => { s.RtelID = lineId; s.ID ??= Guid.NewGuid().ToString(); return s; }).ToList();

    static decimal Gross(PDAOrderLineEntryDto l) => Round((l.AQty ?? 0) * (l.Price ?? 0));

    static bool Editable(PDAOrderLineEntryDto l) => (l.Color ?? 0) == 0 && (l.PaidStatus ?? 0) == 0;

    /// <summary>Brings the stored order up to what the app sent (server-a §4.2).</summary>
    public Order Merge(JToken incoming)
    {
        var order = Get((string?)incoming["ID"]);
        var sent = Flatten(incoming["OrderLines"]?.DeepClone()).Select(ToLine).GroupBy(l => l.ID).Select(g => g.Last()).ToList();
        foreach (var line in sent)
        {
            var item = ItemOrError(line.ItemID);
            var stored = order.Lines.FirstOrDefault(l => l.ID == line.ID);
            if (stored != null && !Editable(stored))
            {
                stored.Seat = line.Seat;
                continue;
            }
            if (stored == null)
            {
                stored = new PDAOrderLineEntryDto
                {
                    ID = line.ID, RtdeID = order.Dto.ID, Color = 0, PaidStatus = 0, AllowEdit = 1, AMsntID = item.Unit, PrepCommand = 0, IsSentToPrepCenter = 0,
                    AllowChangePrice = item.ChangePrice == 1,
                };
                order.Lines.Add(stored);
            }
            stored.ItemID = item.Id;
            stored.ItemCode = line.ItemCode ?? item.Code;
            stored.ItemDescription = line.ItemDescription ?? item.Name;
            stored.AQty = line.AQty ?? 1;
            stored.Price = line.Price ?? Seed.Price(item, order.Dto.PricelistID, line.AlterMsntID) ?? 0;
            stored.OriginPrice = line.OriginPrice ?? stored.Price;
            stored.HasCustomPriceSet = line.HasCustomPriceSet;
            stored.AlterMsntID = line.AlterMsntID;
            stored.IsAltMeasure = (short)(line.AlterMsntID != null && line.AlterMsntID != item.Unit ? 1 : 0);
            stored.Seat = line.Seat;
            stored.RsmcID = line.RsmcID;
            stored.DiscKindLine = line.DiscKindLine ?? 0;
            stored.TDiscLinePerc = line.TDiscLinePerc;
            stored.TDiscLineVal = line.TDiscLineVal;
            stored.DiscountType = line.DiscountType;
            stored.LinkedLineID = line.LinkedLineID;
            stored.SpecificsPerEntryLines = SpecificsOf(line, stored.ID);
        }
        var sentIds = sent.Select(l => l.ID).ToHashSet();
        order.Lines.RemoveAll(l => Editable(l) && !sentIds.Contains(l.ID));
        order.Lines.RemoveAll(l => l.LinkedLineID != null && order.Lines.All(p => p.ID != l.LinkedLineID));
        if (incoming["Remarks"] is JValue remarks) order.Dto.Remarks = (string?)remarks;
        if (incoming["ResCovers"] is JValue { Type: JTokenType.Integer } covers) order.Dto.ResCovers = (short)covers;
        Recalc(order);
        return order;
    }

    /// <summary>Line and order totals (server-a §4.3); every discount is carried in the line totals.</summary>
    public PDAOrderEntryDto Recalc(Order order)
    {
        decimal gross = 0, discount = 0, total = 0;
        foreach (var l in order.Lines)
        {
            var parent = l.LinkedLineID == null ? null : order.Lines.FirstOrDefault(p => p.ID == l.LinkedLineID);
            if (parent != null) l.AQty = parent.AQty;
            var g = Gross(l);
            decimal d = 0;
            if (l.DiscKindLine == 1 && l.TDiscLinePerc != null) l.TDiscLineVal = d = Round(g * l.TDiscLinePerc.Value / 100);
            else if (l.DiscKindLine == 2 && l.TDiscLineVal != null) l.TDiscLineVal = d = Math.Sign(l.TDiscLineVal.Value) * Math.Min(Math.Abs(l.TDiscLineVal.Value), Math.Abs(g));
            l.TTotalVal = g - d;
            l.AQtyStr = Fmt(l.AQty);
            l.PriceStr = Fmt(l.Price);
            l.TTotalValStr = Fmt(l.TTotalVal);
            l.RsmcCode = Seed.Courses.FirstOrDefault(k => k.Id == l.RsmcID)?.Code;
            l.Specs = l.SpecificsPerEntryLines.Count + order.AddOns(l).Count();
            l.IsNewLine = false;
            l.LinkedLines = new();
            l.RtdeID = order.Dto.ID;
            gross += g; discount += d; total += l.TTotalVal.Value;
        }
        var dto = order.Dto;
        dto.StartingBalance = gross;
        dto.TotalDiscount = discount;
        dto.RunTotal = total;
        dto.TotalPayment ??= 0;
        dto.BalanceDue = total - dto.TotalPayment;
        dto.CurrentCustomerId = order.CustomerId;
        dto.AllowToGoOnItems = true;
        return dto;
    }

    // ---------------------------------------------------------------- operations

    bool DeleteIfEmpty(Order order)
    {
        if (order.Lines.Count > 0 || (order.Dto.TotalPayment ?? 0) != 0) return false;
        All.Remove(order);
        return true;
    }

    List<PDAOrderLineEntryDto> EditableLines(Order order, List<string> ids)
    {
        var lines = ids.Select(id => order.Lines.FirstOrDefault(l => l.ID == id) ?? throw new ServerError("The line is not in the order")).ToList();
        if (lines.Any(l => !Editable(l))) throw new ServerError("The line has already been sent or paid");
        return lines;
    }

    PDAOrderEntryDto ChangeQty(Order order, decimal qty, List<string> ids)
    {
        if (qty == 0) throw new ServerError("The quantity cannot be zero");
        foreach (var l in EditableLines(order, ids).Where(l => l.LinkedLineID == null)) l.AQty = qty;
        return Recalc(order);
    }

    PDAOrderEntryDto ChangePrice(Order order, string? text, List<string> ids)
    {
        if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var price) || price < 0) throw new ServerError($"Invalid price {text}");
        foreach (var l in EditableLines(order, ids))
        {
            if (ItemOrError(l.ItemID).ChangePrice != 1) throw new ServerError($"The price of {l.ItemDescription} cannot be changed");
            if (!l.HasCustomPriceSet) l.OriginPrice = l.Price;
            l.Price = price;
            l.HasCustomPriceSet = true;
        }
        return Recalc(order);
    }

    PDAOrderEntryDto SetItemDiscount(Order order, bool isPercent, decimal discount, List<string> ids)
    {
        var lines = EditableLines(order, ids);
        if (discount < 0 || (isPercent && discount > 100)) throw new ServerError("The discount must be between 0 and 100 %");
        foreach (var l in lines)
        {
            var gross = Gross(l);
            if (!isPercent && discount > Math.Abs(gross)) throw new ServerError("The discount is larger than the line value");
            l.DiscKindLine = (short)(discount == 0 ? 0 : isPercent ? 1 : 2);
            l.TDiscLinePerc = isPercent && discount != 0 ? discount : null;
            l.TDiscLineVal = isPercent || discount == 0 ? null : discount;
        }
        return Recalc(order);
    }

    PDAOrderEntryDto SetOrderDiscount(Order order, decimal discount, bool isPercent)
    {
        var lines = order.Lines.Where(l => (l.PaidStatus ?? 0) == 0).ToList();
        var grossOf = lines.ToDictionary(l => l.ID, Gross);
        var baseTotal = grossOf.Values.Where(g => g > 0).Sum();
        if (discount < 0 || (isPercent && discount > 100)) throw new ServerError("The discount must be between 0 and 100 %");
        if (!isPercent && discount > baseTotal) throw new ServerError("The discount is larger than the order value");
        var positive = lines.Where(l => grossOf[l.ID] > 0).ToList();
        decimal left = discount;
        foreach (var l in lines)
        {
            l.TDiscLinePerc = null; l.TDiscLineVal = null; l.DiscKindLine = 0;
            if (discount == 0 || grossOf[l.ID] <= 0) continue;
            if (isPercent) { l.DiscKindLine = 1; l.TDiscLinePerc = discount; continue; }
            var share = l == positive[^1] ? left : Round(discount * grossOf[l.ID] / baseTotal);
            left -= share;
            l.DiscKindLine = 2; l.TDiscLineVal = share;
        }
        return Recalc(order);
    }

    PDAOrderEntryDto SetCourse(Order order, string? courseId, List<string> ids)
    {
        if (Seed.Courses.All(k => k.Id != courseId)) throw new ServerError($"Unknown course {courseId}");
        foreach (var l in EditableLines(order, ids))
            foreach (var x in order.AddOns(l).Prepend(l)) x.RsmcID = courseId;
        return Recalc(order);
    }

    PDAOrderEntryDto SetUnit(Order order, string? itemId, string? priceListId, string? unitId, List<string> ids)
    {
        foreach (var l in EditableLines(order, ids))
        {
            var item = ItemOrError(l.ItemID ?? itemId);
            if (unitId != item.Unit && item.AltUnits.All(a => a.Unit != unitId)) throw new ServerError($"{item.Name} is not sold in this unit");
            var price = Seed.Price(item, order.Dto.PricelistID ?? priceListId, unitId) ?? throw new ServerError($"{item.Name} has no price in this unit");
            l.AlterMsntID = unitId;
            l.IsAltMeasure = (short)(unitId == item.Unit ? 0 : 1);
            l.Price = price;
            l.OriginPrice = price;
            l.HasCustomPriceSet = false;
        }
        return Recalc(order);
    }

    int ChangeSeat(string? lineId, int seat)
    {
        var line = All.Where(o => !o.Closed).SelectMany(o => o.Lines).FirstOrDefault(l => l.ID == lineId);
        if (line == null) return 0;
        line.Seat = seat;
        return 1;
    }

    /// <summary>The line's own specifics and add-ons replace the stored ones.</summary>
    PDAOrderEntryDto SetSpecifics(Order order, JToken lineToken)
    {
        var line = ToLine((JObject)lineToken);
        var stored = order.Lines.FirstOrDefault(l => l.ID == line.ID) ?? throw new ServerError("The line is not in the order");
        if (!Editable(stored)) throw new ServerError("The line has already been sent or paid");
        stored.SpecificsPerEntryLines = SpecificsOf(line, stored.ID);
        var addOns = Flatten(lineToken["LinkedLines"]?.DeepClone(), stored.ID).Select(ToLine).ToList();
        order.Lines.RemoveAll(l => l.LinkedLineID == stored.ID && Editable(l) && addOns.All(a => a.ID != l.ID));
        foreach (var a in addOns.Where(a => order.Lines.All(l => l.ID != a.ID)))
        {
            var item = ItemOrError(a.ItemID);
            order.Lines.Add(new PDAOrderLineEntryDto
            {
                ID = a.ID, LinkedLineID = stored.ID, RtdeID = order.Dto.ID, ItemID = item.Id, ItemCode = item.Code, ItemDescription = a.ItemDescription ?? item.Name,
                AQty = stored.AQty, Price = a.Price ?? Seed.Price(item, order.Dto.PricelistID) ?? 0, OriginPrice = a.Price, AMsntID = item.Unit, Color = 0, PaidStatus = 0,
                AllowEdit = 1, PrepCommand = 0, IsSentToPrepCenter = 0, Seat = stored.Seat, RsmcID = stored.RsmcID,
            });
        }
        return Recalc(order);
    }

    int SetCovers(Order order, int covers)
    {
        if (covers < 0 || covers > short.MaxValue) throw new ServerError("Invalid number of covers");
        order.Dto.ResCovers = (short)covers;
        return covers;
    }

    PDAOrderEntryDto ChangeCustomer(Order order, string? customerId)
    {
        var customer = Seed.Customer(customerId) ?? throw new ServerError($"Unknown customer {customerId}");
        order.CustomerId = customer.Id;
        order.Dto.CustomerStr = customer.Name;
        return customer.PriceListId != null ? ChangePriceList(order, customer.PriceListId) : Recalc(order);
    }

    /// <summary>Re-prices the open lines without a manual price from the new list; discounts are kept.</summary>
    PDAOrderEntryDto ChangePriceList(Order order, string? priceListId)
    {
        var list = Seed.PriceList(priceListId) ?? throw new ServerError($"Unknown price list {priceListId}");
        order.Dto.PricelistID = list.Id;
        order.Dto.PricelistName = list.Name;
        foreach (var l in order.Lines.Where(l => (l.PaidStatus ?? 0) == 0 && !l.HasCustomPriceSet))
        {
            var price = Seed.Price(ItemOrError(l.ItemID), list.Id, l.AlterMsntID);
            if (price != null) l.Price = l.OriginPrice = price;
        }
        return Recalc(order);
    }

    bool MoveToTable(Order order, string? tableId)
    {
        var section = Seed.Sections.FirstOrDefault(s => s.Tables.Any(t => t.Id == tableId)) ?? throw new ServerError($"Unknown table {tableId}");
        order.TableId = tableId!;
        order.SectionId = section.Id;
        return true;
    }

    /// <summary>Moves every line (with add-ons and specifics) and the payments of one order into another.</summary>
    bool MergeOrders(JToken fromToken, string? fromId, string? toId)
    {
        if (fromId == toId) throw new ServerError("An order cannot be merged with itself");
        var to = Get(toId);
        var from = Merge(fromToken);
        if (from.Dto.ID != fromId) from = Get(fromId);
        foreach (var l in from.Lines) l.RtdeID = to.Dto.ID;
        to.Lines.AddRange(from.Lines);
        to.Dto.ResCovers = (short)((to.Dto.ResCovers ?? 0) + (from.Dto.ResCovers ?? 0));
        to.Dto.TotalPayment = (to.Dto.TotalPayment ?? 0) + (from.Dto.TotalPayment ?? 0);
        All.Remove(from);
        Recalc(to);
        return true;
    }

    // ---------------------------------------------------------------- item look-ups

    PDAItemDto SingleItem(string? itemId, string? sectionId, string? priceListId, string? unitId)
    {
        var item = ItemOrError(itemId);
        if (unitId != null && unitId != item.Unit && item.AltUnits.All(a => a.Unit != unitId)) throw new ServerError($"{item.Name} is not sold in this unit");
        priceListId ??= Seed.Section(sectionId)?.PriceListId;
        return bo.ItemDto(item, priceListId, unitId);
    }

    JObject AlterInfos(SeedItem item) => Json.Table(
        "heID S, heMsntID S, heCode S, heName S, AMName S, MName S, MDescr S, heMsntCalcType H, heFactorRatio D, heRetailDefault H, heAppliedMsnt H",
        item.AltUnits.Select(a => new object?[]
        {
            a.Id, a.Unit, a.Code, a.Name, Seed.Units.FirstOrDefault(u => u.Id == a.Unit)?.Abbreviation ?? a.Name,
            Seed.Units.FirstOrDefault(u => u.Id == item.Unit)?.Abbreviation, null, a.CalcType, a.Factor, (short)0, (short)1,
        }));

    List<OrderSpecificsDto> ItemSpecifics(SeedItem item, string? priceListId) =>
        Seed.GroupsFor(item).SelectMany(g => g.Options.OrderBy(o => o.DisplayOrder).Select(o => new OrderSpecificsDto
        {
            ResOrderSpecificsID = g.Id, ResOrderSpecificsName = g.Name, ResOrderSpecificsDisplayOrder = g.DisplayOrder,
            ResOrderSpecificsMaxSelection = g.MaxSelection, ResOrderSpecificsIsMandatory = g.Mandatory,
            SpecificsID = o.Id, SpecificIsDefault = o.Default, SpecificsDescription = o.Description, DisplayOrder = o.DisplayOrder,
            Chargeable = o.Chargeable, SpecificsItemID = o.ItemId, PriceListID = priceListId,
            Price = o.ItemId == null ? null : Seed.Price(ItemOrError(o.ItemId), priceListId) ?? 0,
        })).ToList();

    JObject PriceLists(List<string>? allowed) => Json.Table("heID S, heCode S, heName S",
        Seed.PriceLists.Where(p => p.Active && (allowed == null || allowed.Count == 0 || allowed.Contains(p.Id)))
            .Select(p => new object?[] { p.Id, p.Code, p.Name }));

    JObject Customers(string? search, int top) => Json.Table("heID S, heName S, heCode S, CustBranchID S, CustBranchName S, Phone S, Email S, TIN S, Address S",
        Seed.Customers.Where(k => string.IsNullOrWhiteSpace(search) || new[] { k.Name, k.Code, k.TIN, k.Phone }.Any(f => f?.Contains(search.Trim(), StringComparison.OrdinalIgnoreCase) == true))
            .Take(Math.Max(top, 0)).Select(k => new object?[] { k.Id, k.Name, k.Code, null, null, k.Phone, k.Email, k.TIN, k.Address }));
}
