/*
 * Identifies a specifics preference by ID, code and name.
 */
namespace GalteNo.Shared.Dtos.Specifics
{
    [Serializable]
    public class SpecPreferencesDto
    {
        public string? Id { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
    }
}
