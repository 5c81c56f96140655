/*
 * Maps a user-validity JSON record, keeping every field as the raw string.
 */
using Newtonsoft.Json;
using System;

namespace MileRex.Models
{
    internal class JsonUserValidModel
    {        
        [JsonProperty("user_login")]
        public string UserLogin { get; set; }

        [JsonProperty("serial")]
        public string Serial { get; set; }

        [JsonProperty("valid")]
        public string Valid { get; set; }

        [JsonProperty("created")]
        public string Created { get; set; }

        [JsonProperty("expires")]
        public string Expires { get; set; }

        [JsonProperty("revoked")]
        public string Revoked { get; set; }

        /// <summary>
        /// Valid must be numeric text: "0" gives false and any other Int16 value gives true. Null
        /// converts to 0, so false, and non-numeric text throws FormatException.
        /// </summary>
        public bool IsValid() => Convert.ToBoolean(Convert.ToInt16(Valid));
    }
}
