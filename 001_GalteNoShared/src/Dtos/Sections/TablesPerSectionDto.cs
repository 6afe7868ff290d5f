/*
 * Describes one table in a section: its ID and code, open time, customer, covers, running total,
 * order, cashier, color, reservation flag and display order.
 */
using System;

namespace GalteNo.Shared.Dtos.Sections
{
    public class TablesPerSectionDto
    {
        public string? TableId { get; set; }
        public string? TableCode { get; set; }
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
}
