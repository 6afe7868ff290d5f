/*
 * Names a course by ID, name and code, with an optional display order.
 */
namespace GalteNo.Shared.Dtos.Server
{
    [Serializable]
    public class CourceDto
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
        public string? Code { get; set; }
        public short? DisplayOrder { get; set; }
    }
}
