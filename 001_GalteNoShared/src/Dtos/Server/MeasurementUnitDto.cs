/*
 * Pairs a measurement unit's ID with its abbreviation.
 */
namespace GalteNo.Shared.Dtos.Server
{
    [Serializable]
    public class MeasurementUnitDto
    {
        public string? Abbreviation { get; set; }
        public string? Id { get; set; }
    }
}
