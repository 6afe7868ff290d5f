/*
 * Holds one document row for a selectable list: its ID and code, total, error messages, print
 * state and print model, and channel.
 */
namespace GalteNo.Shared.ViewModels.DocEntries;

using GalteNo.Shared.Models;

public class PDAFailedEIPDocViewModel
{
    public bool IsSelected { get; set; }
    public string? ID { get; set; }
    public string? DocCode { get; set; }
    public decimal? Total { get; set; }
    public string? ErrorMessages { get; set; }
    public short? IsPrinted { get; set; }
    public PrintEnumModel? DocPrintEnum { get; set; }
    public short? Channel { get; set; }
}
