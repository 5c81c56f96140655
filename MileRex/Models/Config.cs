/*
 * Holds one certificate bundle read from JSON: key material, certificates, serial number and
 * metadata, all kept as strings exactly as received.
 */
using Newtonsoft.Json;
using MileRex.FileUtils;
using System;

namespace MileRex.Models
{
    internal class Config
    {
        [JsonProperty("ta_key")]
        public string Tls { get; set; }

        [JsonProperty("ovpn_key")]
        public string Key { get; set; }

        [JsonProperty("ca_certificate")]
        public string Ca { get; set; }

        [JsonProperty("ovpn_certificate")]
        public string Cert { get; set; }

        [JsonProperty("serial_number")]
        public string Serial { get; set; }

        [JsonProperty("certificate_type")]
        public string Type { get; set; }

        [JsonProperty("expires_at")]
        public string Expires { get; set; }

        [JsonProperty("created_at")]
        public string Created { get; set; }

        [JsonProperty("is_revoked")]
        public string Revoked { get; set; }

        [JsonProperty("is_valid")]
        public string Valid { get; set; }

        public bool IsValid
        {
            get
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and returns false
                // for null; any other text throws FormatException.
                return Convert.ToBoolean( Valid);
            }
        }

        internal Config GetConfig() 
        {
            return new Config();
        }
    }
}
