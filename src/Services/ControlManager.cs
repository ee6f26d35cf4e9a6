/*
 * Runs the plugin's licence check against an external licence service and turns the payment method
 * on or off from the answer. When the store has no licence id stored as a generic attribute, it
 * registers a trial licence and keeps the returned id and key; later runs refresh that licence by
 * id. A trial at zero days takes the method out of the active payment methods and clears Enable, a
 * paid licence at zero days restores both, and a trial under two days queues warning emails. The
 * scheduled task calls CheckDeliveryPaymentAsync.
 */
using System;
using System.Net.Http;
using LicenceProtected.Services;
using LicenceProtected.Models.Models;
using System.Threading.Tasks;
using Nop.Core;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Payments;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Messages;
using Nop.Services.Payments;

namespace Nop.Plugin.Payments.HalkBankPos.Services;

public class ControlManager
{
  private readonly IHttpClientFactory _httpClientFactory;
  private readonly IWebHelper _webHelper;
  private readonly IStoreContext _storeContext;
  private readonly ISettingService _settingService;
  private readonly IGenericAttributeService _genericAttributeService;
  private readonly IPaymentPluginManager _paymentPluginManager;
  private readonly PaymentSettings _paymentSettings;
  private readonly IEmailAccountService _emailAccountService;
  private readonly EmailAccountSettings _emailAccountSettings;
  private readonly IQueuedEmailService _queuedEmailService;
  private readonly ILicenseService _licenseService;

  public ControlManager(IHttpClientFactory httpClientFactory, IWebHelper webHelper, IStoreContext storeContext,
    ISettingService settingService, IGenericAttributeService genericAttributeService,
    IPaymentPluginManager paymentPluginManager, PaymentSettings paymentSettings,
    IEmailAccountService emailAccountService, EmailAccountSettings emailAccountSettings,
    IQueuedEmailService queuedEmailService, ILicenseService licenseService)
  {
    _httpClientFactory = httpClientFactory;
    _webHelper = webHelper;
    _storeContext = storeContext;
    _settingService = settingService;
    _genericAttributeService = genericAttributeService;
    _paymentPluginManager = paymentPluginManager;
    _paymentSettings = paymentSettings;
    _emailAccountService = emailAccountService;
    _emailAccountSettings = emailAccountSettings;
    _queuedEmailService = queuedEmailService;
    _licenseService = licenseService;
  }

  /// <summary>
  /// Queues one low-priority email, sent from the default email account, saying the plugin's trial
  /// ends in the given number of days and linking to the current store; expired is printed
  /// unchanged in both subject and body.
  /// </summary>
  async Task CreateMessageAsync(double expired,string? pn, string? email, string? name)
  {

    // Fetched first so its address and display name can fill the sender fields.
    var emailAccount = await _emailAccountService.GetEmailAccountByIdAsync(_emailAccountSettings.DefaultEmailAccountId);
    await _queuedEmailService.InsertQueuedEmailAsync(new QueuedEmail
    {
      CreatedOnUtc = DateTime.Now,
      EmailAccountId = _emailAccountSettings.DefaultEmailAccountId,
      Priority = QueuedEmailPriority.Low,
      Subject = $"{pn} Eklentisinin {expired} Gün Sonra Deneme Sürümü bitiyor Lütfen Lisanslayın.",
      Body =
        $"<p><a href=\"{(await _storeContext.GetCurrentStoreAsync()).Url}\">{(await _storeContext.GetCurrentStoreAsync()).Name}</a>&nbsp;</p><p>{pn} Eklentisinin {expired} Gün Sonra Deneme Sürümü bitiyor Lütfen Lisanslayın. 0000 000 00 00</p>",

      To = email,
      ToName = name,
      From = emailAccount.Email,
      FromName = emailAccount.DisplayName
    });
  }

  public async Task CheckDeliveryPaymentAsync()
  {
    // Loaded for the active store scope; the registration path saves the settings back to that
    // same scope.
    var halkBankSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>((await _storeContext.GetActiveStoreScopeConfigurationAsync()));

    var licenceId = await _genericAttributeService.GetAttributeAsync<int>(await _storeContext.GetCurrentStoreAsync(), "HalkBankPos.LicenceId");
    // A licence id of zero means this store is treated as not yet registered, so a trial licence
    // is created.
    if (licenceId == 0)
    {
      // Registers this store's host, the plugin system name and the store name as an active trial
      // licence.
      var licenseModel = new LicenceCreateDTO
      {
        DomainName = _webHelper.GetStoreHost(true),
        PluginName = HalkBankPosDefault.SystemName,
        StoreName = (await _storeContext.GetCurrentStoreAsync()).Name,
        Version = "4.70",
        IsActive = true,
        IsTrial = true,

      };

      var responseLicenceMode = await _licenseService.InsertLicenseAsync(licenseModel);
      // When the service returns null nothing is stored, so the id stays zero and the next run
      // tries to register again.
      if (responseLicenceMode is not null)
      {
        await _genericAttributeService.SaveAttributeAsync((await _storeContext.GetCurrentStoreAsync()),
          "HalkBankPos.LicenceId", responseLicenceMode.Id);

        halkBankSettings.NopCommerceNumber = responseLicenceMode.LicenseKey;
        await _settingService.SaveSettingAsync(halkBankSettings,
          (await _storeContext.GetActiveStoreScopeConfigurationAsync()));
      }
    }
    else
    {
      // For a known licence the service answers with the remaining days and the trial flag, which
      // drive every check below; a null answer changes nothing.
      var responseLicenceModel = await _licenseService.UpdateLicenseAsync(licenceId, HalkBankPosDefault.SystemName);

      if (responseLicenceModel is not null)
      {
        // A trial with no days left is shut down only while the plugin is still active, so later
        // runs make no further changes here.
        if (responseLicenceModel.ExpiredDay == 0 && responseLicenceModel.IsTrial)
        {
          var pm = await _paymentPluginManager.LoadPluginBySystemNameAsync(HalkBankPosDefault.SystemName);
          if (_paymentPluginManager.IsPluginActive(pm))
          {
            _paymentSettings.ActivePaymentMethodSystemNames.Remove(pm.PluginDescriptor.SystemName);
            halkBankSettings.Enable = false;
            await _settingService.SaveSettingAsync(halkBankSettings);
            await _settingService.SaveSettingAsync(_paymentSettings);
          }


        }

        // A paid licence at zero days undoes the trial shutdown: the method is re-added and Enable
        // is set, each saved only when its value actually changes.
        if (responseLicenceModel.ExpiredDay == 0 &&
            !responseLicenceModel.IsTrial)
        {
          var pm = await _paymentPluginManager.LoadPluginBySystemNameAsync(HalkBankPosDefault.SystemName);
          if (!_paymentPluginManager.IsPluginActive(pm))
          {
            _paymentSettings.ActivePaymentMethodSystemNames.Add(pm.PluginDescriptor.SystemName);
            await _settingService.SaveSettingAsync(_paymentSettings);
          }

          if (!halkBankSettings.Enable)
          {
            halkBankSettings.Enable = true;
            await _settingService.SaveSettingAsync(halkBankSettings);
          }
        }


        // Less than two means a trial at 1 or 0 days is warned, so a zero-day trial is both
        // disabled above and still emailed on each run.
        if (responseLicenceModel.ExpiredDay < 2 && responseLicenceModel.IsTrial)
        {
          // Two emails per run: one to a fixed licensing contact, and one to the store's own
          // default email account addressed by the store name.
          await CreateMessageAsync(responseLicenceModel.ExpiredDay, HalkBankPosDefault.SystemName, "licensing@vendor.example",
            "Licensing Team");
          await CreateMessageAsync(responseLicenceModel.ExpiredDay, HalkBankPosDefault.SystemName,
            (await _emailAccountService.GetEmailAccountByIdAsync(_emailAccountSettings.DefaultEmailAccountId)).Email,
            (await _storeContext.GetCurrentStoreAsync()).Name);
        }
      }
    }
  }
}
