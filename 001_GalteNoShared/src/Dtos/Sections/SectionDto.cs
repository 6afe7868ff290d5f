/*
 * Summarizes a section with its ID, name and code, and counts of available, occupied and total
 * tables.
 */
namespace GalteNo.Shared.Dtos.Sections
{
    public class SectionDto
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public string? Code { get; set; }
        public int Available { get; set; }
        public int Occupied { get; set; }
        public int TotalTables { get; set; }
    }
}
