using Newtonsoft.Json;

namespace GalteNo.Shared.Dtos.Server
{
    /// <summary>
    /// This class should be used ALWAYS when the response has Result
    /// </summary>
    public class ServerResponseDto<T>
    {
        /// <summary>
        /// Status and Error come back alongside the payload.
        /// </summary>
        public string? Status { get; set; }

        /// <summary>
        /// The server's "Result" arrives as a string and is stored here as it comes.
        /// </summary>
        [JsonProperty("Result")]
        public string? ServerResult { get; set; }


        /// <summary>
        /// The typed result is not serialized, so it must be filled from ServerResult after
        /// reading.
        /// </summary>
        [JsonIgnore]
        public T? Result { get; set; }
        public string? Error { get; set; }
        public string? ErrorCode { get; set; }
        public int Benchmark { get; set; }
    }
}
