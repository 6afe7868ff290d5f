/*
 * One item with code, name, price and display fields.
 */
using System;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PDAItemDto
  {
    public string Id { get; set; }
    /// <summary>
    /// A short here, while PDAOrderLineEntryDto uses a bool AllowChangePrice, so mapping between
    /// them needs a conversion.
    /// </summary>
    public short ChangePrice { get; set; }
    public string RsmcId { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public string DetailedDescr { get; set; }
    public short SalAlterMuPrice { get; set; }
    public string MsntID { get; set; }
    public int Color { get; set; }
    public string RetailTreeCatID { get; set; }
    public short AutoSpecs { get; set; }
    public string ItemId { get; set; }
    public decimal RunningTotal { get; set; }
    /// <summary>
    /// Nullable, so null means no price and differs from a price of 0, whereas RunningTotal is
    /// never null.
    /// </summary>
    public decimal? Price { get; set; }
    public short? DiscountType { get; set; }
  }
}
