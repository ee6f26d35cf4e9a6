/*
 * Holds the plugin's admin configuration form. Most settings pair a value property with an
 * _OverrideForStore flag that marks whether that value is set specifically for the store scope in
 * ActiveStoreScopeConfiguration. Labels come from localized resource keys through
 * NopResourceDisplayName. The currency drop-down is filled from AvailableCurrency.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models
{
    public record ConfigurationModel : BaseNopModel
    {
        #region Ctor

        /// <summary>
        /// Creating the list here means a new or freshly bound model exposes an empty
        /// AvailableCurrency rather than null, so a view can enumerate it without a null check.
        /// </summary>
        public ConfigurationModel()
        {
            AvailableCurrency = new List<SelectListItem>();

        }

        #endregion



        #region Properties


        /// <summary>
        /// Identifies the store scope being edited. Each _OverrideForStore flag below refers to
        /// this scope.
        /// </summary>
        public int ActiveStoreScopeConfiguration { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.ClientId")]
        public bool Enable { get; set; }
        public bool Enable_OverrideForStore { get; set; }


        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.ClientId")]
        public string ClientId { get; set; }
        public bool ClientId_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.Name")]
        public string Name { get; set; }
        public bool Name_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.Password")]
        public string Password { get; set; }
        public bool Password_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.StoreKey")]
        public string StoreKey { get; set; }
        public bool StoreKey_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.StoreType")]
        public int StoreTypeId { get; set; }
        public bool StoreType_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.ThreeDUrl")]
        public string ThreeDUrl { get; set; }
        public bool ThreeDUrl_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.LiveUrl")]
        public string LiveUrl { get; set; }
        public bool LiveUrl_OverrideForStore { get; set; }



        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.AdditionalFee")]
        public decimal AdditionalFee { get; set; }
        public bool AdditionalFee_OverrideForStore { get; set; }
        /// <summary>
        /// Kept as a bool alongside the decimal AdditionalFee, with its own override flag, so it
        /// can be set per store separately from the fee amount.
        /// </summary>
        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.AdditionalFeePercentage")]
        public bool AdditionalFeePercentage { get; set; }
        public bool AdditionalFeePercentage_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.MaxInstallment")]
        public int MaxInstallment { get; set; }
        public bool MaxInstallment_OverrideForStore { get; set; }


        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.IsInstallment")]
        public bool IsInstallment { get; set; }
        public bool IsInstallment_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.ProcessModeId")]
        public int ProcessModeId { get; set; }
        public bool ProcessModeId_OverrideForStore { get; set; }

        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.CurrencyId")]
        public int CurrencyId { get; set; }
        public bool CurrencyId_OverrideForStore { get; set; }

        /// <summary>
        /// Unlike the other settings, this value has no _OverrideForStore partner, so the model
        /// does not track a per-store override for it.
        /// </summary>
        [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.NopCommerceNumber")]
        public string NopCommerceNumber { get; set; }


        /// <summary>
        /// Supplies the choices for the currency drop-down. The selected entry's value binds to
        /// CurrencyId.
        /// </summary>
        public IList<SelectListItem> AvailableCurrency { get; set; }

        #endregion
    }
}
