/*
 * Maps a JSON license record onto properties, and each Newtonsoft JsonProperty attribute gives the
 * camelCase key read and written for its property.
 */
using Newtonsoft.Json;
using System;
using System.Text.Json.Serialization;

namespace Nop.Plugin.Payments.HalkBankPos.Models
{
    public class ResponseLisansModel
    {
        [JsonProperty("id")]
        public int Id { get; set; }


        [JsonProperty("domainName")]
        public string DomainName { get; set; }


        [JsonProperty("pluginName")]
        public string PluginName { get; set; }


        [JsonProperty("storeName")]
        public string StoreName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("licenseKey")]
        public string LicenseKey { get; set; }

        /// <summary>
        /// Only this model has a creation time, and a missing key leaves it at the default
        /// DateTime.
        /// </summary>
        [JsonProperty("createdAt")]
        public DateTime CreatedAt { get; set; }

        /// <summary>
        /// This is deserialized as a DateTime, so the JSON value must parse as a date.
        /// </summary>
        [JsonProperty("expiredAt")]
        public DateTime ExpiredAt { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("isTrial")]
        public bool IsTrial { get; set; }
    }
}
