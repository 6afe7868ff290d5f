/*
 * Holds one preference's ID, code and name, and whether it is selected.
 */
namespace GalteNo.Shared.ViewModels.Specifics;

public class SpecPreferencesViewModel
{
    public string? Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public bool IsSelected { get; set; }
}
