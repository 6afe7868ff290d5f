/*
 * Holds one section's ID, name and code with its counts of available, occupied and total tables.
 */
namespace GalteNo.Shared.ViewModels;

public class SectionViewModel
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public string? Code { get; set; }
    public int Available { get; set; }
    public int Occupied { get; set; }
    public int TotalTables { get; set; }
}
