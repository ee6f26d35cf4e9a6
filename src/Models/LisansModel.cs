/*
 * Holds one license record's fields: identity, store, domain, plugin, version, key, expiry, and
 * the active and trial flags.
 */
using Nop.Web.Framework.Models;
using System;

namespace Nop.Plugin.Payments.HalkBankPos.Models
{
    public class LisansModel
    {
        public int Id { get; set; }
        public string DomainName { get; set; } = null;
        public string PluginName { get; set; } = null;
        public string StoreName { get; set; } = null;
        public string Version { get; set; } = null;
        public string LicenseKey { get; set; }
        /// <summary>
        /// Expiry is a double here, unlike the DateTime ExpiredAt of the response model.
        /// </summary>
        public double ExpiredAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsTrial { get; set; }
    }
}
