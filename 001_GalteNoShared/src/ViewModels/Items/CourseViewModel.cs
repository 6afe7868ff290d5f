/*
 * Holds a course's ID, name and code as nullable strings.
 */
namespace GalteNo.Shared.ViewModels.Items;

public class CourseViewModel
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public string? Code { get; set; }
}
