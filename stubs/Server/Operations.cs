// Stands in for the back-office server's set-up operations (PDAServer logic): version, initial
// data, sync data, sections, tables, menu and the cashier check; all answers come from seed.json
// and the server's state.
using GalteNo.Shared.Dtos.Orders;
using GalteNo.Shared.Dtos.Sections;
using GalteNo.Shared.Dtos.Server;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

public partial class Backoffice
{
    void RegisterSetup()
    {
        // Setting GALTENO_SERVER_VERSION (env var or --GALTENO_SERVER_VERSION=n), default the app's own version: a
        // newer one makes the app look for an update on the update server (UpdateServer.cs).
        Handlers["GetAppServerVersion"] = c => c.Http.RequestServices.GetRequiredService<IConfiguration>()["GALTENO_SERVER_VERSION"] ?? HercJson.MobileServerVersion.ToString();
        Handlers["GetInitialData"] = GetInitialData;
        Handlers["GetMobileSyncData"] = GetMobileSyncData;
        Handlers["GetSections"] = GetSections;
        Handlers["GetTablesForSection"] = c => TablesForSection(c.Str(0));
        Handlers["GetCategoriesAndItems"] = c => CategoriesAndItems(c.Str(0), c.Str(3), c.Str(4));
        Handlers["PDAShouldOpenCashier"] = PDAShouldOpenCashier;
        Handlers["PDAOpenCashier"] = PDAOpenCashier;
    }

    SeedSection SectionOrError(string? id) => Seed.Section(id) ?? throw new ServerError($"Unknown section {id}");

    /// <summary>Args: Company, Branch, StationName, deviceId.</summary>
    object GetInitialData(Call c)
    {
        var company = c.Str(0);
        if (company != null && company != Seed.Company.Code) throw new ServerError($"Unknown company {company}");
        var stationName = c.Str(2);
        var station = Seed.Station(stationName) ?? throw new ServerError($"Unknown station '{stationName}'");
        c.Session.Station = station.Name;
        var actions = station.Sections.SelectMany(sectionId => Seed.Actions.Select(action =>
            new ActionDto { RsssID = sectionId, PdaAction = action.Name, IsVisible = action.Visible, ParamData = action.Params })).ToList();
        return new InitialDataDto
        {
            MaxEFTPosNumber = 1,
            CompId = Seed.Company.Id,
            CmbrId = Seed.Company.CmbrId,
            PDARoleId = station.PDARoleId,
            SubnetKey = station.SubnetKey,
            IsCompany1155 = station.IsCompany1155,
            SectionIDList = station.Sections.ToList(),
            SectionsSetupList = station.Sections.Select(id => SectionSetup(SectionOrError(id), c.Http)).ToList(),
            MeasurementUnitList = Seed.Units,
            PdaRestActionsList = actions,
            RestaurantParams = Seed.RestaurantParams,
            CoursesList = Seed.Courses,
        };
    }

    /// <summary>Args: StationName, Company. The master data as a DataSet of the nine tables the app stores.</summary>
    object GetMobileSyncData(Call c)
    {
        var station = Seed.Station(c.Str(0)) ?? throw new ServerError($"Unknown station '{c.Str(0)}'");
        var sections = station.Sections.Select(id => SectionOrError(id)).ToList();
        int Level(SeedCategory cat) => cat.ParentId == null ? 0 : 1 + Level(Seed.Category(cat.ParentId)!);
        var tables = new List<(string, JObject)>
        {
            ("Categories", Json.Table("HEID S, HEPARENTID S, HECODE S, HENAME S, HECOLOR I, HEPDADISPLAYORDER I, HEITEMSUM I, HELEVEL I, HEFORDELETE B",
                Seed.Categories.Select(k => new object?[] { k.Id, k.ParentId, k.Code, k.Name, k.Color, (int)k.Order, Seed.Items.Count(i => i.CategoryId == k.Id), Level(k), false }))),
            ("Items", Json.Table("RETAILPRICE D, SECTIONID S, TREECATEGORYID S, ITEMID S",
                sections.SelectMany(s => Seed.Items.Select(i => new object?[] { Seed.Price(i, s.PriceListId), s.Id, i.CategoryId, i.Id })))),
            ("TablesPerSection", Json.Table("SECTIONID S, SECTIONCODE S, TABLECODE S, TABLEORDER I",
                sections.SelectMany(s => s.Tables.Select((t, n) => new object?[] { s.Id, s.Code, t.Code, n + 1 })))),
            ("PriceLists", Json.Table("HEID S, HEDOMAIN I, HECOMPID S, HEACTIVE I, HEASSOCIATEDPRLSID S, HECURRID S, HECODE S, HEREVISIONNUMBER I, HETYPE I, HEDISCNOTALLOW S, HEINTERCOMPANY I, HEINTERCOMPANYCODE S, HEREPLREVNUM I, HEDPRLID S, HEDISCDPRLID S",
                Seed.PriceLists.Select(p => new object?[] { p.Id, 0, Seed.Company.Id, p.Active ? 1 : 0, null, "EUR", p.Code, 1, 0, null, 0, null, 1, p.Id + "-d", null }))),
            ("PriceListPrices", Json.Table("HEID S, HEPRLSID S, HEPRLDID S, HEITEMID S, HEPRICE D, HEFACTOR D, HERETAILPRICE D, HEIATLID S, HEMSNTID S, HEPRICETYPE I, HERETAILPRICETYPE I, HEDISCPERC D, HEDISCVAL D, HEGIFTITEMID S, HEGIFTQTY D, HEITEMQTY D, HERETAILDISCPERC D, HERETAILDISCVAL D, HERETAILGIFTITEMID S, HERETAILGIFTQTY D, HERETAILITEMQTY D, HEFROMQTY D, HEDISCPERC2 D, HEDISCVAL2 D, HERETAILDISCPERC2 D, HERETAILDISCVAL2 D, HEUPDATEDATE T, HEREPLREVNUM I, HEITACID S, HEALTERPRICETYPE I, HEALTERPERCVAL D, HERETAILALTERPRICETYPE I, HERETAILALTERPERCVAL D, HEGIFTACTION I, HERETGIFTACTION I",
                Seed.Items.SelectMany(i => i.Prices.Select(p => new object?[] { $"{p.Key}:{i.Id}", p.Key, p.Key + "-d", i.Id, p.Value, 1m, p.Value, null, i.Unit })))),
            ("PriceListDates", Json.Table("HEID S, HEPRLSID S, HEFROMDATE T, HENAME S, HEFACTOR S, HERETAILFACTOR D, HECREATIONDATE T, HECREATIONUSRSID S, HEUPDATEUSRSID S, HEREVISIONNUMBER I, HETODATE T, HEREFNUMBER I, HEDISCNOTALLOW S, HEFROMTIME T, HETOTIME T, HEREPLREVNUM I",
                Seed.PriceLists.Select(p => new object?[] { p.Id + "-d", p.Id, new DateTime(2026, 1, 1), p.Name, "1", 1m }))),
            ("OrderSpecifics", Json.Table("HEID S, HEAUTOSPECS I, HECODE S, HENAME S, HEREVISIONNUMBER I, HEMAXSELECTION I, HEDISPLAYORDER I, HEISMANDATORY I",
                Seed.SpecificGroups.Select(g => new object?[] { g.Id, g.AutoSpecs, g.Code, g.Name, 1, g.MaxSelection, g.DisplayOrder, g.Mandatory ? 1 : 0 }))),
            ("OrderCommSpecs", Json.Table("HERSOSID S, HEDESCRIPTION S, HEDISPLAYORDER I, HEGROUP I, HEACTIVE I, HEISDEFAULT I, HENOTCOMBINEWITH S, HECOMBINEWITH S, HECOMPSPECID S",
                Seed.SpecificGroups.SelectMany(g => g.Options.Select(o => new object?[] { g.Id, o.Description, o.DisplayOrder, g.DisplayOrder, 1, o.Default ? 1 : 0, null, null, o.Id })))),
            ("OrderRetGroupSpecs", Json.Table("HEID S, HETITEID S, HEITEMID S, HERSOSID S",
                Seed.SpecificGroups.SelectMany(g => g.Categories.Select(k => new object?[] { $"{g.Id}:{k}", k, null, g.Id })
                    .Concat(g.Items.Select(i => new object?[] { $"{g.Id}:{i}", null, i, g.Id }))))),
        };
        return new JObject
        {
            ["Tables"] = new JArray(tables.Select(t => new JObject { [t.Item1] = t.Item2 })),
            ["Relations"] = new JArray(),
            ["ExtendedProperties"] = new JArray(),
        };
    }

    /// <summary>Args: the list of section ids. Counts tables with an open order.</summary>
    object GetSections(Call c) =>
        (c.Get<List<string>>(0) ?? new()).Select(id => SectionOrError(id)).Select(s =>
        {
            var occupied = s.Tables.Count(t => Orders.OpenOn(t.Id).Any());
            return new SectionDto { Id = s.Id, Name = s.Name, Code = s.Code, TotalTables = s.Tables.Count, Occupied = occupied, Available = s.Tables.Count - occupied };
        }).ToList();

    /// <summary>One row per table, or one row per open order on it.</summary>
    public List<TablesPerSectionDto> TablesForSection(string? sectionId)
    {
        var section = SectionOrError(sectionId);
        var rows = new List<TablesPerSectionDto>();
        short n = 0;
        foreach (var table in section.Tables)
        {
            n++;
            var open = Orders.OpenOn(table.Id).ToList();
            if (open.Count == 0)
                rows.Add(new TablesPerSectionDto { TableId = table.Id, TableCode = table.Code, Order = n, RsarID = table.Id });
            foreach (var o in open)
                rows.Add(new TablesPerSectionDto
                {
                    TableId = table.Id, TableCode = table.Code, Order = n, RsarID = table.Id, IsReserved = 1,
                    OpenTime = o.OpenedAt.TimeOfDay - TimeSpan.FromTicks(o.OpenedAt.TimeOfDay.Ticks % TimeSpan.TicksPerSecond),
                    CustomerName = o.Dto.CustomerStr, Covers = o.Dto.ResCovers ?? 0, RunTotal = o.Dto.RunTotal, OrderID = o.Dto.ID,
                    CashierId = o.Dto.CashID, CashierName = CashierName(o.Dto.CashID),
                });
        }
        return rows;
    }

    /// <summary>The item as the menu shows it, priced from the list (base unit when unitId is null).</summary>
    public PDAItemDto ItemDto(SeedItem i, string? priceListId, string? unitId = null) => new()
    {
        Id = i.Id, ItemId = i.Id, Code = i.Code, Name = i.Name, ChangePrice = i.ChangePrice, RsmcId = i.Course,
        MsntID = unitId ?? i.Unit, RetailTreeCatID = i.CategoryId, AutoSpecs = i.AutoSpecs, Price = Seed.Price(i, priceListId, unitId),
    };

    /// <summary>Flat list of the categories under the section's menu root that hold items, priced from the list (the app reads
    /// a category's id, name and items).</summary>
    List<PDACategoryDto> CategoriesAndItems(string? sectionId, string? rootId, string? priceListId)
    {
        var section = SectionOrError(sectionId);
        priceListId ??= section.PriceListId;
        rootId ??= (string?)section.Setup["CategoryId"];
        bool Under(SeedCategory k) { for (var p = k; p != null; p = Seed.Category(p.ParentId)) if (p.Id == rootId) return true; return rootId == null; }
        var result = Seed.Categories.Where(Under).OrderBy(k => k.Order)
            .Select(k => new PDACategoryDto { Id = k.Id, Name = k.Name, Items = Seed.Items.Where(i => i.CategoryId == k.Id).Select(i => ItemDto(i, priceListId)).ToList() })
            .Where(k => k.Items.Count > 0).ToList();
        if (result.Count == 0) throw new ServerError("The menu of this section has no items");
        return result;
    }

    /// <summary>Args: InitialData, sectionId. Reply (pending transfers, must open, cashier id).</summary>
    object PDAShouldOpenCashier(Call c)
    {
        var section = SectionOrError(c.Str(1)).Id;
        var open = Cashiers.FirstOrDefault(x => x.Open && x.User == c.Session.User.Username && x.Station == c.Session.Station && x.Section == section);
        if (open != null) return new JObject { ["Item1"] = null, ["Item2"] = false, ["Item3"] = open.Id };
        var pending = Cashiers.FirstOrDefault(x => !x.Open && x.User == c.Session.User.Username && x.Station == c.Session.Station && x.Section == section);
        if (pending == null) Cashiers.Add(pending = new CashierSession { Id = "cash-" + Guid.NewGuid().ToString("N")[..8], User = c.Session.User.Username, Station = c.Session.Station, Section = section });
        return new JObject { ["Item1"] = null, ["Item2"] = true, ["Item3"] = pending.Id };
    }

    /// <summary>Args: InitialData, sectionId, starting balance, pending transfers, cashier id. Opens the cashier session.</summary>
    object PDAOpenCashier(Call c)
    {
        var id = c.Str(4);
        var cashier = Cashiers.FirstOrDefault(x => x.Id == id && x.User == c.Session.User.Username) ?? throw new ServerError($"Unknown cashier {id}");
        if (c.Get<decimal?>(2) < 0) throw new ServerError("The starting balance cannot be negative");
        cashier.Open = true;
        return cashier.Id;
    }
}
