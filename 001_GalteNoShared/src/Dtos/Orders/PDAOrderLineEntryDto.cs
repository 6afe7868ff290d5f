/*
 * One order line. LinkedLines holds further lines of the same type, so lines can nest to any
 * depth, and SpecificsPerEntryLines holds per-line specifics.
 */
using System;
using System.Collections.Generic;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PDAOrderLineEntryDto
  {
    /// <summary>
    /// Both lists start empty, so code can add to them without a null check unless null was
    /// assigned.
    /// </summary>
    public List<PDASpecificsPerEntryLineDto> SpecificsPerEntryLines { get; set; } = new ();
    public List<PDAOrderLineEntryDto> LinkedLines { get; set; } = new ();
    public string ID { get; set; }
    public string LinkedLineID { get; set; }
    public string RtdeID { get; set; }
    public short? DiscountType { get; set; }
    public short? AllowEdit { get; set; }
    public bool AllowChangePrice { get; set; }
    public string ItemID { get; set; }
    public string ItemCode { get; set; }
    public string ItemDescription { get; set; }
    public bool HasCustomPriceSet { get; set; }
    public decimal? AQty { get; set; }
    /// <summary>
    /// The Str fields are stored beside AQty, Price and TTotalVal as separate values. Nothing here
    /// derives one from the other, so changing a number leaves its text as it was.
    /// </summary>
    public string AQtyStr { get; set; }
    public decimal? Price { get; set; }
    public decimal? OriginPrice { get; set; }
    public string PriceStr { get; set; }
    public decimal? TTotalVal { get; set; }
    public string TTotalValStr { get; set; }
    public string AlterMsntID { get; set; }
    public string AMsntID { get; set; }
    public short? IsAltMeasure { get; set; }
    public int MeasurementUnitDecimals { get; set; }
    public int Specs { get; set; }
    public int Seat { get; set; }
    public string RsmcID { get; set; }
    public string RsmcCode { get; set; }
    public short? Color { get; set; }
    public short? PrepCommand { get; set; }
    public short? IsSentToPrepCenter { get; set; }
    public int Kit { get; set; }
    public decimal? TDiscLinePerc { get; set; }
    public decimal? TDiscLineVal { get; set; }
    /// <summary>
    /// Nullable but starting at 0, so null appears only if it is set. IsNewLine starts true and
    /// DiscKindLine starts at 0 in the same way.
    /// </summary>
    public short? PaidStatus { get; set; } = 0;
    public bool IsNewLine { get; set; } = true;
    public short? DiscKindLine { get; set; } = 0;
  }
}
