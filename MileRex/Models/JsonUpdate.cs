/*
 * This is the update descriptor; its "version" and "file" JSON fields map to Version and FileName.
 */
using Newtonsoft.Json;

namespace MileRex.Models
{
    internal class JsonUpdate
    {
        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("file")]
        public string FileName { get; set; }
    }
}
