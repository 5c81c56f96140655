/*
 * This is the login response; its "token" field becomes AccessToken, which is later used to fetch
 * user info.
 */
using Newtonsoft.Json;

namespace MileRex.Models
{
    internal class JsonLoginResult
    {
        [JsonProperty("token")]
        public string AccessToken { get; set; }
    }
}
