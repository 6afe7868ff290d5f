/*
 * Holds one order with its customer, pricelist, room and balance data and its order lines, and
 * computes counts and totals from those lines. The item count sums the quantities of top-level
 * lines. The starting balance sums quantity times price. The order total adds line totals and
 * linked-line totals, and stores its results in RunTotal and TotalDiscount. Every method except
 * GetItemsCount dereferences OrderLines without a null check, so OrderLines must be set before
 * calling them.
 */
using GalteNo.Shared.ViewModels.Room;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalteNo.Shared.ViewModels.Orders;

public class PDAOrderEntryViewModel
{
    public string? ID { get; set; }
    public int? OrderNo { get; set; }
    public string? DcsrID { get; set; }
    public string? Description { get; set; }
    public string? CurrentCustomerId { get; set; }
    public bool AllowToGoOnItems { get; set; }
    public string? CustomerStr { get; set; }
    public decimal? TotalPayment { get; set; }
    public decimal? BalanceDue { get; set; }
    public decimal? StartingBalance { get; set; }
    public decimal? TotalDiscount { get; set; }
    public string? PricelistID { get; set; }
    public string? PricelistName { get; set; }
    public short? Locked { get; set; }
    public string? RsrvID { get; set; }
    public string? HlblID { get; set; }
    public int ValueDecimals { get; set; }
    public short? ResCovers { get; set; }
    public short? CashierOrderLock { get; set; }
    public string? CashID { get; set; }
    public string? Remarks { get; set; }
    public string? BUID { get; set; }
    public string? RoomCode { get; set; }

    public RoomInfoViewModel? RoomInfo { get; set; }
    public List<PDAOrderLineEntryViewModel>? OrderLines { get; set; }
    public DataTable? Room { get; set; }
    public DataTable? BillingOnAccount { get; set; }
    public decimal? RunTotal { get; set; }
    public string? ComputerName { get; set; }

    /// <summary>
    /// Returns 0 when there are no lines. Lines with a LinkedLineID are skipped, and null
    /// quantities add nothing. For example, quantities 2 and 1.5 plus a linked line of 1 give 3.5.
    /// </summary>
    public decimal? GetItemsCount()
    {
        if (OrderLines != null && OrderLines.Count > 0)
        {
            return OrderLines.Where(x => string.IsNullOrEmpty(x.LinkedLineID)).Sum(x => x.AQty);
        }

        return 0;
    }

    public void ClearSelectedLines()
    {
        foreach (var x in OrderLines!)
        {
            x.IsLineSelected = false;
        }
    }

    public void ClearOrderLines()
    {
        OrderLines!.Clear();
    }

    /// <summary>
    /// Lines missing a quantity or a price are skipped, and linked lines are not included. For
    /// example, 2 × 3.50 plus 1 × 4.00 gives 11.00.
    /// </summary>
    public decimal? CalculateStartingBalance()
    {
        decimal startingBalance = 0;
        foreach (var x in OrderLines!)
        {
            if (x.AQty is not null)
            {
                if (x.Price is not null)
                {
                    startingBalance += x.AQty.Value * x.Price.Value;
                }
            }
        }
        return startingBalance;
    }

    public decimal CalculateOrderTotal()
    {
        decimal sum = 0;
        decimal totalDiscount = 0;

        foreach (var orderline in OrderLines!)
        {
            sum += Convert.ToDecimal(orderline.TTotalVal);
            // The discount is quantity times price minus the stored total, with 0 when either
            // factor is null. For example, 2 × 5.00 with a TTotalVal of 9.00 adds 1.00. Linked
            // lines add to the sum but never to the discount.
            totalDiscount += ((orderline.AQty * orderline.Price) ?? 0) - Convert.ToDecimal(orderline.TTotalVal);
            foreach (var linkedline in orderline.LinkedLines)
            {
                sum += Convert.ToDecimal(linkedline.TTotalVal);
            }
        }
        TotalDiscount = totalDiscount;
        RunTotal = sum;
        return sum;
    }
}
