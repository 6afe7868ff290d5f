/*
 * Names an update file and its version; as a record, instances with equal values compare equal.
 */
namespace GalteNo.Shared.Dtos.Versioning
{
    public record VersionInfoDto
    {
        public string updFileId { get; set; }
        public int updFileVersion { get; set; }
    }
}
