/*
 * Per-item price row of a price list: ids linking to the list, a date period and the item, then
 * base and retail variants of price, price type, two tiers of discount percent and value, gift
 * item and quantities, a from-quantity and an alternate price type and percent. Nearly every value
 * field is nullable, so a missing value is kept as null rather than zero.
 */
using SQLite;

namespace GalteNo.Models.Entities;

[Table("PriceListPrices")]
public class PriceListPricesModel
{
    [PrimaryKey, AutoIncrement]
    public long PrimaryId { get; set; }
    
    [Column("HEID")]
    public string Id { get; set; }
    
    [Column("HEPRLSID")]
    public string PrlsId { get; set; }

    [Column("HEPRLDID")]
    public string PrldId { get; set; }
    
    [Column("HEITEMID")]
    public string ItemId { get; set; }
    
    /// <summary>
    /// Price and RetailPrice are separate columns; each discount, gift and alternate field below
    /// likewise comes in a plain and a Retail form.
    /// </summary>
    [Column("HEPRICE")]
    public decimal? Price { get; set; }
    
    [Column("HEFACTOR")]
    public decimal? Factor { get; set; }
    
    [Column("HERETAILPRICE")]
    public decimal? RetailPrice { get; set; }
    
    [Column("HEIATLID")]
    public string ATLId { get; set; }
    
    [Column("HEMSNTID")]
    public string MSNTId { get; set; }
    
    [Column("HEPRICETYPE")]
    public int? PriceType { get; set; }
    
    [Column("HERETAILPRICETYPE")]
    public int? RetailPriceType { get; set; }
    
    [Column("HEDISCPERC")]
    public decimal? DiscPerc { get; set; }
    
    [Column("HEDISCVAL")]
    public decimal? DiscVal { get; set; }
    
    [Column("HEGIFTITEMID")]
    public string GiftItemId { get; set; }
    
    [Column("HEGIFTQTY")]
    public decimal? GiftQty { get; set; }
    
    [Column("HEITEMQTY")]
    public decimal? ItemQty { get; set; }
    
    [Column("HERETAILDISCPERC")]
    public decimal? RetailDiscPerc { get; set; }
    
    [Column("HERETAILDISCVAL")]
    public decimal? RetailDiscVal { get; set; }
    
    [Column("HERETAILGIFTITEMID")]
    public string RetailGiftItemId { get; set; }
    
    [Column("HERETAILGIFTQTY")]
    public decimal? RetailGiftQty { get; set; }
    
    [Column("HERETAILITEMQTY")]
    public decimal? RetailItemQty { get; set; }
    
    [Column("HEFROMQTY")]
    public decimal? FromQty { get; set; }
    
    /// <summary>
    /// A second discount tier stored beside the first; nothing here enforces any order between the
    /// tiers.
    /// </summary>
    [Column("HEDISCPERC2")]
    public decimal? DiscPerC2 { get; set; }
    
    [Column("HEDISCVAL2")]
    public decimal? DiscVal2 { get; set; }
    
    /// <summary>
    /// The property name differs from its column HERETAILDISCPERC2, so LINQ queries use the
    /// property name and raw SQL uses the column name.
    /// </summary>
    [Column("HERETAILDISCPERC2")]
    public decimal? RetailIdDiscPerC2 { get; set; }
    
    [Column("HERETAILDISCVAL2")]
    public decimal? RetailIdDiscVal2 { get; set; }

    [Column("HEUPDATEDATE")] 
    public DateTime? UpdateDate { get; set; }

    /// <summary>
    /// Column HEREPLREVNUM is exposed as PRLEvNum here, but as ReplRevNum in other tables.
    /// </summary>
    [Column("HEREPLREVNUM")]
    public int? PRLEvNum { get; set; }

    [Column("HEITACID")]
    public string? ItacId { get; set; }

    [Column("HEALTERPRICETYPE")]
    public int? AlterPriceType { get; set; }

    [Column("HEALTERPERCVAL")]
    public decimal? AlterPercVal { get; set; }

    [Column("HERETAILALTERPRICETYPE")]
    public int? RetailAlterPriceType { get; set; }

    [Column("HERETAILALTERPERCVAL")]
    public decimal? RetailAlterPercVal { get; set; }

    [Column("HEGIFTACTION")]
    public int? GiftAction { get; set; }

    /// <summary>
    /// Column HERETGIFTACTION maps to the property ETGiftAction.
    /// </summary>
    [Column("HERETGIFTACTION")]
    public int? ETGiftAction { get; set; }
}
