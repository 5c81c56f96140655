/*
 * Top-level JSON response that pairs the user's email with a nested Config bundle.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace MileRex.Models
{
    internal class JsonApiModel
    {
        [JsonProperty("user_email")]
        public string User { get; set; }

        [JsonProperty("ovpn_config")]
        public Config Config { get; set; }
    }
}
