// Stands in for Blazorise.Extensions: GalteNo imports the namespace; the stand-in's own class joining lives here.
namespace Blazorise.Extensions;

public static class ClassNameExtensions
{
    /// <summary>Joins the non-empty class names with spaces; null when there are none.</summary>
    public static string JoinClassNames(this IEnumerable<string> classes)
    {
        var joined = string.Join(" ", classes.Where(c => !string.IsNullOrWhiteSpace(c)).Select(c => c.Trim()));
        return joined.Length == 0 ? null : joined;
    }
}
