/*
 * Serves the admin page where the HalkBank POS payment settings are viewed and edited, either for
 * all stores or for one chosen store scope. The GET action loads the settings for the active
 * scope, swaps in store-only values when a single store is chosen, copies them into a
 * ConfigurationModel, marks which fields have store overrides, and adds a currency drop-down. The
 * POST action checks permission and model state, reloads the same scoped settings and copies the
 * posted values onto them. It then saves each listed field either as a store override or as a
 * shared value, clears the settings cache once, and re-runs the GET action so the page shows what
 * was stored.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Nop.Core;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models;
using Nop.Services.Configuration;
using Nop.Services.Directory;
using Nop.Services.Localization;
using Nop.Services.Messages;
using Nop.Services.Security;
using Nop.Web.Areas.Admin.Controllers;
using Nop.Web.Framework;
using Nop.Web.Framework.Controllers;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Controllers
{
    /// <summary>
    /// Admin controller for the plugin's configuration screen. Both actions require the
    /// ManagePaymentMethods permission and use only the injected services below, keeping no other
    /// state between requests.
    /// </summary>
    public class HalkBankConfigureController : BaseAdminController
    {
        /// <summary>
        /// Injected services for permission checks, settings storage, localized text, the current
        /// store and its configuration scope, currency lookup and the admin notification queue.
        /// </summary>
        private readonly IPermissionService _permissionService;
        private readonly ISettingService _settingService;
        private readonly ILocalizationService _localizationService;
        private readonly IStoreContext _storeContext;
        private readonly ICurrencyService _currencyService;
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Only stores the injected services; no work is done until an action runs.
        /// </summary>
        public HalkBankConfigureController(IPermissionService permissionService, ISettingService settingService, ILocalizationService localizationService, IStoreContext storeContext, ICurrencyService currencyService, INotificationService notificationService)
        {
            _permissionService = permissionService;
            _settingService = settingService;
            _localizationService = localizationService;
            _storeContext = storeContext;
            _currencyService = currencyService;
            _notificationService = notificationService;
        }

        /// <summary>
        /// Builds the configuration view model for the active store scope and returns the
        /// access-denied view when the user lacks ManagePaymentMethods. The POST action also calls
        /// it at its end to redisplay the freshly saved values.
        /// </summary>
        public async Task<IActionResult> ConfigureAsync()
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePaymentMethods))
                return AccessDeniedView();
            // Zero stands for the shared, all-stores scope; a positive value is the store the
            // admin has picked to edit.
            var storeId = await _storeContext.GetActiveStoreScopeConfigurationAsync();

            //load settings for a chosen store scope
            var settings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(storeId);

            // For a chosen store, each field is read again from its store-specific key with the
            // shared-value fallback turned off (last argument false). A field with no store record
            // therefore shows null, zero or false rather than the all-stores value. Keys follow
            // the pattern HalkBankPosSettings.PropertyName, e.g. HalkBankPosSettings.ClientId.
            // NopCommerceNumber is not reread here and keeps whatever LoadSettingAsync returned.
            if (storeId > 0)
            {
                settings.ClientId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ClientId)}", (string)null, storeId, false);
                settings.StoreKey = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.StoreKey)}", (string)null, storeId, false);
                settings.Password = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.Password)}", (string)null, storeId, false);
                settings.StoreTypeId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.StoreTypeId)}", 0, storeId, false);
                settings.Name = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.Name)}", (string)null, storeId, false);
                settings.LiveUrl = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.LiveUrl)}", (string)null, storeId, false);
                settings.ThreeDUrl = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ThreeDUrl)}", (string)null, storeId, false);
                settings.AdditionalFee = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.AdditionalFee)}", decimal.Zero, storeId, false);
                settings.AdditionalFeePercentage = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.AdditionalFeePercentage)}", false, storeId, false);
                settings.IsInstallment = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.IsInstallment)}", false, storeId, false);
                settings.MaxInstallment = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.MaxInstallment)}", 0, storeId, false);
                settings.ProcessModeId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ProcessModeId)}", 0, storeId, false);
                settings.Enable = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.Enable)}", false, storeId, false);
                settings.CurrencyId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.CurrencyId)}", 0, storeId, false);



            }
            // Copies the settings into the form model field by field; the override flags and
            // drop-down options are filled in afterwards.
            var model = new Models.ConfigurationModel
            {
                ClientId = settings.ClientId,
                Name = settings.Name,
                Password = settings.Password,
                StoreKey = settings.StoreKey,
                StoreTypeId = settings.StoreTypeId,
                LiveUrl = settings.LiveUrl,
                ThreeDUrl = settings.ThreeDUrl,
                AdditionalFee = settings.AdditionalFee,
                AdditionalFeePercentage = settings.AdditionalFeePercentage,
                IsInstallment = settings.IsInstallment,
                MaxInstallment = settings.MaxInstallment,
                ProcessModeId = settings.ProcessModeId,
                NopCommerceNumber = settings.NopCommerceNumber,
                Enable = settings.Enable,
                CurrencyId = settings.CurrencyId,
            };

            //override settings per selected store 
            if (storeId > 0)
            {
                // Each flag is true only when a store-level record exists for that field. The
                // flags travel back in the posted model and decide in the POST action whether the
                // field is written for this store or its store record is removed.
                model.ClientId_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.ClientId, storeId);
                model.Name_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.Name, storeId);
                model.StoreKey_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.StoreKey, storeId);
                model.StoreType_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.StoreTypeId, storeId);
                model.LiveUrl_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.LiveUrl, storeId);
                model.ThreeDUrl_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.ThreeDUrl, storeId);
                model.Password_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.Password, storeId);
                model.AdditionalFee_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.AdditionalFee, storeId);
                model.AdditionalFeePercentage_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.AdditionalFeePercentage, storeId);
                model.IsInstallment_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.IsInstallment, storeId);
                model.MaxInstallment_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.MaxInstallment, storeId);
                model.CurrencyId_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.CurrencyId, storeId);
                model.Enable_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.Enable, storeId);
                model.ProcessModeId_OverrideForStore = await _settingService.SettingExistsAsync(settings, setting => setting.ProcessModeId, storeId);

            }

            //get all by store
            var currencies = await _currencyService.GetAllCurrenciesAsync(storeId: (await _storeContext.GetCurrentStoreAsync()).Id);
            // Currencies are fetched for the current store, not for the scope id, and an option is
            // selected when its id equals model.CurrencyId. Example: CurrencyId 2 selects the
            // currency with Id 2, while CurrencyId 0 matches none of them and selects the leading
            // entry inserted next.
            model.AvailableCurrency = currencies
                .Select(c => new SelectListItem { Text = c.Name, Value = c.Id.ToString(), Selected = c.Id == model.CurrencyId })
                .ToList();
            // Value "0" is placed first, labelled by the Admin.Common.All resource, and is
            // selected when no specific currency is stored.
            model.AvailableCurrency.Insert(0, new SelectListItem { Text = await _localizationService.GetResourceAsync("Admin.Common.All"), Value = "0", Selected = model.CurrencyId == 0 });

            return View(model);
        }


        /// <summary>
        /// Runs only for POSTs to the Configure action whose form contains a "save" value and a
        /// valid antiforgery token.
        /// </summary>
        [HttpPost]
        [ActionName("Configure")]
        [FormValueRequired("save")]
        [ValidateAntiForgeryToken]
        [Area("Admin")]
        public async Task<IActionResult> ConfigureAsync(Models.ConfigurationModel model, IFormCollection collection)
        {
            // Permission is checked before anything else, so an unauthorized post changes no
            // settings.
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePaymentMethods))
                return AccessDeniedView();
            // On a validation error nothing is saved and the posted model is shown again with its
            // messages. The currency options are not part of the posted form, so the list is
            // rebuilt the same way as in the GET action before redisplay.
            if (!ModelState.IsValid)
            {
                var currencies = await _currencyService.GetAllCurrenciesAsync(storeId: (await _storeContext.GetCurrentStoreAsync()).Id);
                model.AvailableCurrency = currencies
                    .Select(c => new SelectListItem { Text = c.Name, Value = c.Id.ToString(), Selected = c.Id == model.CurrencyId })
                    .ToList();
                model.AvailableCurrency.Insert(0, new SelectListItem { Text = await _localizationService.GetResourceAsync("Admin.Common.All"), Value = "0", Selected = model.CurrencyId == 0 });
                return View(model);
            }
            //load settings for a chosen store scope
            var storeId = await _storeContext.GetActiveStoreScopeConfigurationAsync();
            // Loads for the same scope the GET action used, so the save targets the store the
            // admin was viewing.
            var settings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(storeId);

            // Mirrors the store-only reload of the GET action; every field read here is then
            // overwritten by its posted value below.
            if (storeId > 0)
            {
                settings.Name = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.Name)}", (string)null, storeId, false);
                settings.ClientId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ClientId)}", (string)null, storeId, false);
                settings.Password = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.Password)}", (string)null, storeId, false);
                settings.StoreTypeId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.StoreTypeId)}", 0, storeId, false);
                settings.StoreKey = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.StoreKey)}", (string)null, storeId, false);
                settings.AdditionalFee = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.AdditionalFee)}", decimal.Zero, storeId, false);
                settings.AdditionalFeePercentage = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.AdditionalFeePercentage)}", false, storeId, false);
                settings.ProcessModeId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ProcessModeId)}", 0, storeId, false);
                settings.LiveUrl = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.LiveUrl)}", (string)null, storeId, false);
                settings.ThreeDUrl = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.ThreeDUrl)}", (string)null, storeId, false);
                settings.MaxInstallment = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.MaxInstallment)}", 0, storeId, false);
                settings.CurrencyId = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.CurrencyId)}", 0, storeId, false);
                settings.IsInstallment = _settingService.GetSettingByKey($"{nameof(HalkBankPosSettings)}.{nameof(settings.IsInstallment)}", false, storeId, false);
            }

            //save settings
            settings.ClientId = model.ClientId;
            settings.Password = model.Password;
            settings.StoreKey = model.StoreKey;
            settings.Name = model.Name;
            settings.StoreTypeId = model.StoreTypeId;
            settings.LiveUrl = model.LiveUrl;
            settings.ThreeDUrl = model.ThreeDUrl;
            settings.AdditionalFee = model.AdditionalFee;
            settings.AdditionalFeePercentage = model.AdditionalFeePercentage;
            settings.IsInstallment = model.IsInstallment;
            settings.MaxInstallment = model.MaxInstallment;
            settings.CurrencyId = model.CurrencyId;
            settings.NopCommerceNumber = model.NopCommerceNumber;
            settings.ProcessModeId = model.ProcessModeId;
            settings.Enable = model.Enable;

            // For each field: when its override flag is set or storeId is 0, the value is written
            // for storeId; otherwise the store-level record is deleted so the store falls back to
            // the shared value. Example: storeId 3 with ClientId_OverrideForStore false removes
            // the store-3 ClientId record. The final false skips cache clearing on every call, and
            // the cache is cleared once after all fields are saved.
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.Name, model.Name_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.ClientId, model.ClientId_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.Password, model.Password_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.StoreTypeId, model.StoreType_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.StoreKey, model.StoreKey_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.AdditionalFee, model.AdditionalFee_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.AdditionalFeePercentage, model.AdditionalFeePercentage_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.ProcessModeId, model.ProcessModeId_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.LiveUrl, model.LiveUrl_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.ThreeDUrl, model.ThreeDUrl_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.IsInstallment, model.IsInstallment_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.MaxInstallment, model.MaxInstallment_OverrideForStore, storeId, false);
            await _settingService.SaveSettingOverridablePerStoreAsync(settings, setting => setting.CurrencyId, model.CurrencyId_OverrideForStore, storeId, false);
            //now clear settings cache
            await _settingService.ClearCacheAsync();

            // The success message is queued before the page is rebuilt; the true argument asks for
            // the message text to be HTML-encoded.
            _notificationService.SuccessNotification(await _localizationService.GetResourceAsync("Admin.Plugins.Saved"), true);

            // Calling the GET action directly rebuilds the model from storage, so the page shows
            // the saved values and fresh override flags rather than the posted form.
            return await ConfigureAsync();
        }
    }
}
