/*
 * Describes a server call: a domain that defaults to "Hercules", a cookie, logic and operation
 * names, and an argument array.
 */
namespace GalteNo.Shared.Dtos.Server
{
    public class ServerRequestDto
    {
        public string Domain { get; set; } = "Hercules";

        public string? Cookie { get; set; }

        public string? Logic { get; set; }

        public string? Operation { get; set; }

        public object[]? Args { get; set; }
    }
}
