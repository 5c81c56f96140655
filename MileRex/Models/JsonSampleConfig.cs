/*
 * This holds the "ovpn" text, which is passed as the sample when the VPN model is built.
 */
using Newtonsoft.Json;

namespace MileRex.Models
{
    internal class JsonSampleConfig
    {
        [JsonProperty("ovpn")]
        public string Sample { get; set; }
    }
}
