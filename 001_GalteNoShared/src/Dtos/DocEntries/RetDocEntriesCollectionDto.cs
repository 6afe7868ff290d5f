namespace GalteNo.Shared.Dtos.DocEntries;

/// <summary>
/// Represents a collection of retail transaction entries.
/// This class is used to group multiple <see cref="RetDocEntriesDto"/> objects into a single structure.
/// </summary>
[Serializable]
public class RetDocEntriesCollectionDto
{
    /// <summary>
    /// Gets or sets the list of retail transaction entries.
    /// </summary>
    public List<RetDocEntriesDto> RetDocEntries { get; set; } = new();
}
