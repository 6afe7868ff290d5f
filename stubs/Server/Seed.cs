// Stands in for the back-office server: the master data it would keep in its database, read from seed.json.
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Dtos.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalteNo.Server;

/// <summary>
/// Reads seed.json with Newtonsoft into lists of master records and finds records by id, or
/// stations by name ignoring case, giving the first match or null. Price uses an alternative unit's
/// own price in the list when there is one, else the base price times the unit's factor, rounded to
/// two places away from zero, else null. GroupsFor collects the specifics groups tied to the item
/// or to its category and sorts them by DisplayOrder.
/// </summary>
public class Seed
{
    public SeedCompany Company { get; set; } = new();
    public List<SeedUser> Users { get; set; } = new();
    public List<SeedStation> Stations { get; set; } = new();
    public RestaurantParamsDto RestaurantParams { get; set; } = new();
    public List<MeasurementUnitDto> Units { get; set; } = new();
    public List<CourceDto> Courses { get; set; } = new();
    public List<SeedPriceList> PriceLists { get; set; } = new();
    public List<SeedPrepCenter> PrepCenters { get; set; } = new();
    public List<SeedCategory> Categories { get; set; } = new();
    public List<SeedItem> Items { get; set; } = new();
    public List<SeedSpecGroup> SpecificGroups { get; set; } = new();
    public List<SeedCustomer> Customers { get; set; } = new();
    public List<JObject> Rooms { get; set; } = new();
    public List<SeedAction> Actions { get; set; } = new();
    public List<SeedSection> Sections { get; set; } = new();
    public List<EftPosDeviceDto> EftTerminals { get; set; } = new();

    public static Seed Load(string path) => JsonConvert.DeserializeObject<Seed>(File.ReadAllText(path))!;

    public SeedItem? Item(string? id) => Items.FirstOrDefault(i => i.Id == id);
    public SeedSection? Section(string? id) => Sections.FirstOrDefault(s => s.Id == id);
    public SeedCustomer? Customer(string? id) => Customers.FirstOrDefault(c => c.Id == id);
    public SeedPriceList? PriceList(string? id) => PriceLists.FirstOrDefault(p => p.Id == id);
    public SeedCategory? Category(string? id) => Categories.FirstOrDefault(c => c.Id == id);
    public SeedStation? Station(string? name) => Stations.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

    /// <summary>Price of an item in a price list for a unit (null = base unit): the unit's own
    /// price, else the base price times the unit's factor; null when the list has no price.</summary>
    public decimal? Price(SeedItem item, string? priceListId, string? unitId = null)
    {
        var alt = unitId == null || unitId == item.Unit ? null : item.AltUnits.FirstOrDefault(a => a.Unit == unitId);
        if (alt != null && priceListId != null && alt.Prices.TryGetValue(priceListId, out var own)) return own;
        if (priceListId == null || !item.Prices.TryGetValue(priceListId, out var basePrice)) return null;
        return alt == null ? basePrice : Math.Round(basePrice * alt.Factor, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>Specifics groups of an item: given to the item itself or to its category.</summary>
    public IEnumerable<SeedSpecGroup> GroupsFor(SeedItem item) =>
        SpecificGroups.Where(g => g.Items.Contains(item.Id) || g.Categories.Contains(item.CategoryId)).OrderBy(g => g.DisplayOrder);
}

public class SeedCompany { public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public string? TIN { get; set; } public string? CmbrId { get; set; } }
public class SeedUser { public string Username { get; set; } = ""; public string Password { get; set; } = ""; public string Name { get; set; } = ""; }
public class SeedStation { public string Name { get; set; } = ""; public List<string> Sections { get; set; } = new(); public string? PDARoleId { get; set; } public string? SubnetKey { get; set; } public bool IsCompany1155 { get; set; } }
public class SeedPriceList { public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public bool Active { get; set; } }
public class SeedPrepCenter { public string Id { get; set; } = ""; public string PrinterName { get; set; } = ""; public string? PrinterAddress { get; set; } public short Channel { get; set; } }
public class SeedCategory { public string Id { get; set; } = ""; public string? ParentId { get; set; } public string Code { get; set; } = ""; public string Name { get; set; } = ""; public short Order { get; set; } public int Color { get; set; } public string? PrepCenter { get; set; } }
public class SeedAltUnit { public string Id { get; set; } = ""; public string Unit { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public decimal Factor { get; set; } public short CalcType { get; set; } public Dictionary<string, decimal> Prices { get; set; } = new(); }
public class SeedItem
{
    public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public string CategoryId { get; set; } = "";
    public decimal Vat { get; set; } public string Unit { get; set; } = ""; public short ChangePrice { get; set; } public string? Course { get; set; } public short AutoSpecs { get; set; }
    public Dictionary<string, decimal> Prices { get; set; } = new(); public List<SeedAltUnit> AltUnits { get; set; } = new();
}
public class SeedSpecOption { public string Id { get; set; } = ""; public string Description { get; set; } = ""; public int DisplayOrder { get; set; } public int Chargeable { get; set; } public string? ItemId { get; set; } public bool Default { get; set; } }
public class SeedSpecGroup
{
    public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public int DisplayOrder { get; set; } public int MaxSelection { get; set; }
    public bool Mandatory { get; set; } public int AutoSpecs { get; set; } public List<string> Items { get; set; } = new(); public List<string> Categories { get; set; } = new(); public List<SeedSpecOption> Options { get; set; } = new();
}
public class SeedCustomer { public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public string? Phone { get; set; } public string? Email { get; set; } public string? TIN { get; set; } public string? Address { get; set; } public string? PriceListId { get; set; } }
public class SeedAction { public ActionDto.PDARestActionsEnum Name { get; set; } public short Visible { get; set; } public Dictionary<string, object?>? Params { get; set; } }
public class SeedTable { public string Id { get; set; } = ""; public string Code { get; set; } = ""; }
public class SeedSection
{
    public string Id { get; set; } = ""; public string Code { get; set; } = ""; public string Name { get; set; } = ""; public List<SeedTable> Tables { get; set; } = new(); public JObject Setup { get; set; } = new();
    /// <summary>The price list the section sells from.</summary>
    public string? PriceListId => (string?)Setup["DefaultPriceListId"] ?? (string?)Setup["DefaultSeriesPriceListId"];
}
