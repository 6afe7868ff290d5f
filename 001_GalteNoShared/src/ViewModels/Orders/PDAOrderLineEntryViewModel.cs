/*
 * Holds one order line with its item, quantity, price, discount, preparation and seat data, plus
 * its notes and linked lines. Setting AQty or Price recomputes TTotalVal as their product with two
 * decimals, so TTotalVal stays in step unless it is assigned directly afterwards. The copy methods
 * build fresh notes and lines with new Guid IDs and append them to another line. The Get methods
 * read notes, descriptions and totals from the two child lists.
 */
namespace GalteNo.Shared.ViewModels.Orders;

using GalteNo.Shared.Attributes;
using System;
using System.Collections.Generic;

public class PDAOrderLineEntryViewModel
{
    /// <summary>
    /// Quantity and price start at zero, not null. TTotalVal stays null until one of them is set.
    /// </summary>
    private decimal? _price = decimal.Zero;
    private decimal? _aQty = decimal.Zero;

    [PylonPropertyName("heID")]
    public string? ID { get; set; }
    public string? LinkedLineID { get; set; }
    public string? RtdeID { get; set; }
    public short? DiscountType { get; set; }
    public short? AllowEdit { get; set; }
    public bool AllowChangePrice { get; set; }
    public string? ItemID { get; set; }

    [PylonPropertyName("heCode")]
    public string? ItemCode { get; set; }

    [PylonPropertyName("heName")]
    public string? ItemDescription { get; set; }
    public decimal? AQty
    {
        get => _aQty;
        set
        {
            _aQty = value;
            // If either factor is null, the product is null and Convert.ToDecimal gives 0, so
            // TTotalVal becomes "0.00". For example, 3 × 2.50 gives "7.50", written with the
            // current culture's decimal separator.
            TTotalVal = Convert.ToDecimal(_aQty * Price).ToString("0.00");
        }
    }
    public string? AQtyStr { get; set; }

    [PylonPropertyName("Price")]
    public decimal? Price
    {
        get => _price;
        set
        {
            _price = value;
            TTotalVal = Convert.ToDecimal(AQty * _price).ToString("0.00");
        }
    }
    /// <summary>
    /// PriceStr carries the same PylonPropertyName string as Price.
    /// </summary>
    [PylonPropertyName("Price")]
    public string? PriceStr { get; set; }
    public decimal? OriginPrice { get; set; }
    public bool HasCustomPriceSet { get; set; }
    public string? TTotalVal { get; set; }
    public string? TTotalValStr { get; set; }
    public string? AlterMsntID { get; set; }
    public string? AMsntID { get; set; }
    public decimal? AMsntFactorRatio { get; set; }
    public short? AMsntCalcType { get; set; }
    public short? IsAltMeasure { get; set; }
    public int MeasurementUnitDecimals { get; set; }
    public int Specs { get; set; }
    public bool IsNewLine { get; set; } = true;
    public int Seat { get; set; }
    public string? RsmcID { get; set; }
    public string? RsmcCode { get; set; }
    public short? Color { get; set; }
    public short? PaidStatus { get; set; } = 0;
    public short? DiscKindLine { get; set; } = 0;
    public short? PrepCommand { get; set; }
    public short? IsSentToPrepCenter { get; set; }
    public int Kit { get; set; }
    public bool IsSelectedForGrid { get; set; }
    public decimal? TDiscLinePerc { get; set; }
    public decimal? TDiscLineVal { get; set; }
    public bool IsLineSelected { get; set; }
    public List<PDASpecificsPerEntryLineViewModel> SpecificsPerEntryLines { get; set; } = [];
    public List<PDAOrderLineEntryViewModel> LinkedLines { get; set; } = [];

    private List<string>? _comments = [];
    /// <summary>
    /// Rebuilds the list on each call and joins the notes with commas, with null notes giving empty
    /// entries. An empty list gives an empty string. For example, the notes "no ice" and "lemon"
    /// give "no ice,lemon".
    /// </summary>
    public string? GetComments()
    {
        _comments = [];
        foreach (var specs in SpecificsPerEntryLines)
        {
            _comments.Add(specs.Notes!);
        }
        return string.Join(',', [.. _comments]);
    }

    private List<string>? _linkedLineDescr = [];
    /// <summary>
    /// Returns a new list on each call with each linked line's description in order, nulls
    /// included.
    /// </summary>
    public List<string>? GetLinkedLineDescrs()
    {
        _linkedLineDescr = [];
        foreach (var orderline in LinkedLines)
        {
            _linkedLineDescr.Add(orderline.ItemDescription!);
        }
        return _linkedLineDescr;
    }

    /// <summary>
    /// Appends copies of this line's notes to newLine and keeps its existing entries. Each copy
    /// gets a new ID but keeps RocsID, RtelID, RocpID and Notes.
    /// </summary>
    public void CopySpecificsPerEntryLine(PDAOrderLineEntryViewModel newLine)
    {
        foreach (var specs in SpecificsPerEntryLines)
        {
            var specsLine = new PDASpecificsPerEntryLineViewModel()
            {
                ID = Guid.NewGuid().ToString(),
                RocsID = specs.RocsID,
                RtelID = specs.RtelID,
                RocpID = specs.RocpID,
                Notes = specs.Notes,
            };
            newLine.SpecificsPerEntryLines.Add(specsLine);
        }
    }

    /// <summary>
    /// Each linked line is copied with a new ID, Color 0, the listed fields and its own notes, then
    /// appended to newLMasterLine. Fields that are not listed, such as discount and paid status,
    /// take their defaults.
    /// </summary>
    public void CopyLinkedLines(PDAOrderLineEntryViewModel newLMasterLine)
    {
        foreach (var linkedLines in LinkedLines)
        {
            // Initializers run in order. Setting AQty and Price recomputes TTotalVal, and then the
            // copied TTotalVal overwrites it, so the copy keeps the source's stored total string.
            var linkedLine = new PDAOrderLineEntryViewModel()
            {
                ID = Guid.NewGuid().ToString(),
                AQty = linkedLines.AQty,
                Price = linkedLines.Price,
                ItemCode = linkedLines.ItemCode,
                ItemID = linkedLines.ItemID,
                Seat = linkedLines.Seat,
                Color = 0,
                AlterMsntID = linkedLines.AlterMsntID,
                AllowChangePrice = linkedLines.AllowChangePrice,
                ItemDescription = linkedLines.ItemDescription,
                RsmcID = linkedLines.RsmcID,
                TTotalVal = linkedLines.TTotalVal,
            };
            linkedLines.CopySpecificsPerEntryLine(linkedLine);
            newLMasterLine.LinkedLines.Add(linkedLine);
        }
    }

    private List<string>? _totals = [];
    /// <summary>
    /// Returns each linked line's total reformatted with two decimals. A null total gives "0.00".
    /// </summary>
    public List<string> GetTotals()
    {
        _totals = [];
        foreach (var orderline in LinkedLines)
        {
            _totals.Add(Convert.ToDecimal(orderline.TTotalVal).ToString("0.00"));
        }
        return _totals;
    }
}
