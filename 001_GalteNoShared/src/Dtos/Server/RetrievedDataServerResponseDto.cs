/*
 * Wraps a typed result and a duration. The JSON "CookieInformation" binds to the raw string, while
 * the ignored CookieInformation object starts empty.
 */
using GalteNo.Shared.Dtos.Login;
using Newtonsoft.Json;

namespace GalteNo.Shared.Dtos.Server
{
    public class RetrievedDataServerResponseDto<T>
    {
        [JsonProperty("CookieInformation")]
        public string? ServerCookieInformation { get; set; }

        [JsonIgnore]
        public LoginResultResponseDto CookieInformation { get; set; } = new LoginResultResponseDto();
        public T? Result { get; set; }
        public int Duration { get; set; }
    }
}
