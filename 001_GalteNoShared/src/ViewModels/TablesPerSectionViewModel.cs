/*
 * Holds one table's state within a section: ID and code, open time, customer, covers, running
 * total, order and cashier, color, reservation flag, order value and RsarID.
 */
namespace GalteNo.Shared.ViewModels;

using System;

public class TablesPerSectionViewModel
{
    public string? TableId { get; set; }
    public string? TableCode { get; set; }
    /// <summary>
    /// OpenTime is a TimeSpan with no date part, and it is null when unset.
    /// </summary>
    public TimeSpan? OpenTime { get; set; }
    public string? CustomerName { get; set; }
    public short Covers { get; set; }
    public decimal? RunTotal { get; set; }
    public string? OrderID { get; set; }
    public string? CashierId { get; set; }
    public string? CashierName { get; set; }
    public int? Color { get; set; }
    public short IsReserved { get; set; }
    public short Order { get; set; }
    public string? RsarID { get; set; }
}
