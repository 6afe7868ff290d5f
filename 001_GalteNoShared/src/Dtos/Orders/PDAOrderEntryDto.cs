/*
 * Header of one order: identity, customer, balances, locks and room references. Its lines are in
 * OrderLines, and two DataTables hold room and on-account billing data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GalteNo.Shared.Dtos.Room;

namespace GalteNo.Shared.Dtos.Orders
{
  [Serializable]
  public class PDAOrderEntryDto
  {
    public string ID { get; set; }
    public int? OrderNo { get; set; }
    public string DcsrID { get; set; }
    public string Description { get; set; }
    public string CurrentCustomerId { get; set; }
    public bool AllowToGoOnItems { get; set; }
    public string CustomerStr { get; set; }
    public decimal? TotalPayment { get; set; }
    public decimal? BalanceDue { get; set; }
    public decimal? StartingBalance { get; set; }
    public decimal? TotalDiscount { get; set; }
    public string PricelistID { get; set; }
    public string PricelistName { get; set; }
    public short? Locked { get; set; }
    public string RsrvID { get; set; }
    public string HlblID { get; set; }
    /// <summary>
    /// A plain int that defaults to 0; nothing here rounds the decimal fields to it.
    /// </summary>
    public int ValueDecimals { get; set; }
    public short? ResCovers { get; set; }
    public short? CashierOrderLock { get; set; }
    public string CashID { get; set; }
    public string Remarks { get; set; }
    public string BUID { get; set; }
    public string RoomCode { get; set; }

    /// <summary>
    /// Null until assigned, because this class does not create the list.
    /// </summary>
    public List<PDAOrderLineEntryDto> OrderLines { get; set; }
    /// <summary>
    /// Untyped DataTables: their columns are set by whatever fills them, not by this class, unlike
    /// the typed RoomInfo beside them.
    /// </summary>
    public DataTable Room { get; set; }
    public RoomInfoDto RoomInfo { get; set; }
    public DataTable BillingOnAccount { get; set; }
    public decimal? RunTotal { get; set; }
    public string ComputerName { get; set; }
  }
}
