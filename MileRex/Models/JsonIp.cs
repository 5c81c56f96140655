/*
 * This is the response body of an IP lookup; its "ip" field maps to Ip.
 */
using Newtonsoft.Json;

namespace MileRex.Models
{
    internal class JsonIp
    {
        [JsonProperty("ip")]
        public string Ip { get; set; }
    }
}
