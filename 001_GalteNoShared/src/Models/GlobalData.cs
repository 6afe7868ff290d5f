/*
 * Holds one point-of-sale session's current state: cashier, section, table, order, category,
 * document series, price list, covers and seat. It also holds the table transfer and merge mode
 * flags and the loaded initial data. It is plain property storage with no logic.
 */
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.ViewModels.Items;

namespace GalteNo.Shared.Models;

public class GlobalData
{
    public string CashierId { get; set; }
    public string SectionId { get; set; }
    public string TableId { get; set; }
    public string TableNo { get; set; }
    public string OrderId { get; set; }
    public string SelectedCategoryID { get; set; }
    public string CurrentDocSeriesId { get; set; }
    public string CurrentPricelistId { get; set; }
    public int Covers { get; set; }
    public int? SelectedLineSeat { get; set; }
    public ItemViewModel CoverItem { get; set; }
    public bool IsInTableTransferMode { get; set; }
    public bool IsInTableMergeMode { get; set; }
    public InitialDataDto InitialDataDto { get; set; }
}
