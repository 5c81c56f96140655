/*
 * Describes one server entry read from JSON. It offers a "Location - Name" display string and a
 * numeric quality rank derived from its status letter.
 */
using System;
using Newtonsoft.Json;

namespace MileRex.Models
{
    public class JsonAdress
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("server_name")]
        public string Name { get; set; }

        [JsonProperty("ip")]
        public string Ip { get; set; }

        [JsonProperty("port")]
        public string Port { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("FQDN")]
        public string Fqdn { get; set; }

        [JsonProperty("TZ")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Worked out from Status on every read and left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public int QualityConnection
        {
            get
            {
                return GetStatus();
            }
        }

        public override string ToString()
        {
            return Location + " - " + Name;
        }

        /// <summary>
        /// Maps status h, m and l to 1, 2 and 3. Anything else, null included, gives 0; for example
        /// "m" yields 2.
        /// </summary>
        int GetStatus()
        {
            switch (Status)
            {
                case "h":
                    return 1;
                case "m":
                    return 2;
                case "l":
                    return 3;
                default:
                    return 0;
            }
        }
    }
}
