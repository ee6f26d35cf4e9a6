/*
 * Renders the checkout payment-info form for this payment method and keeps a per-session bank
 * payment record in step with the current cart. Each render first makes sure the background
 * synchronization task exists and is enabled. It then loads the settings for the active store
 * scope and computes the cart total through the shared helper. The helper's total goes both into
 * the view model and into a HalkBankPosOrder kept in the session. That record is updated if the
 * session already holds one, or created and inserted if not, so repeated renders reuse one record
 * per session.
 */
using Microsoft.AspNetCore.Http;
using Nop.Data;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Helpers;
using Nop.Plugin.Payments.HalkBankPos.Models;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Catalog;
using Nop.Services.Configuration;
using Nop.Services.Directory;
using Nop.Services.Localization;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Services.Security;
using Nop.Web.Framework.Components;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using Nop.Services.Customers;
using Nop.Services.ScheduleTasks;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Core.Http.Extensions;

namespace Nop.Plugin.Payments.HalkBankPos.Components;

public class PaymentInfoComponent : NopViewComponent
{
    private readonly IScheduleTaskService _scheduleTaskService;
    private readonly ISettingService _settingService;
    private readonly IStoreContext _storeContext;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IWorkContext _workContext;
    private readonly IOrderTotalCalculationService _orderTotalCalculationService;
    private readonly ICurrencyService _currencyService;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IWebHelper _webHelper;
    private readonly IHalkBankOrderService _bankOrderService;

    public PaymentInfoComponent(IScheduleTaskService scheduleTaskService,
        ISettingService settingService,
        IStoreContext storeContext,
        IShoppingCartService shoppingCartService,
        IWorkContext workContext,
        IOrderTotalCalculationService orderTotalCalculationService,
        ICurrencyService currencyService,
        IHttpContextAccessor httpContextAccessor,
        IWebHelper webHelper,
        IHalkBankOrderService bankOrderService)
    {
        _scheduleTaskService = scheduleTaskService;
        _settingService = settingService;
        _storeContext = storeContext;
        _shoppingCartService = shoppingCartService;
        _workContext = workContext;
        _orderTotalCalculationService = orderTotalCalculationService;
        _currencyService = currencyService;
        _httpContextAccessor = httpContextAccessor;
        _webHelper = webHelper;
        _bankOrderService = bankOrderService;
    }

    /// <summary>
    /// Creates the synchronization task when none exists for the type; a disabled task is
    /// re-enabled and its interval reset, while an enabled task is left as is, keeping whatever
    /// interval it has.
    /// </summary>
    private async Task ScheduleTaskAsync()
    {
        var task = await _scheduleTaskService.GetTaskByTypeAsync(HalkBankPosDefault.SynchronizationTask);
        if (task is null)
            await _scheduleTaskService.InsertTaskAsync(new Core.Domain.ScheduleTasks.ScheduleTask
            {
                Enabled = true,
                Name = HalkBankPosDefault.SynchronizationTaskName,
                Seconds = HalkBankPosDefault.DefaultSynchronizationPeriod * 60 * 60,
                Type = HalkBankPosDefault.SynchronizationTask
            });
        else if (!task.Enabled)
        {
            task.Enabled = true;
            // The default period is multiplied by 3600 to get seconds; a period of 2 gives 7200
            // seconds.
            task.Seconds = HalkBankPosDefault.DefaultSynchronizationPeriod * 60 * 60;
            await _scheduleTaskService.UpdateTaskAsync(task);
        }
    }

    public async Task<IViewComponentResult> InvokeAsync(string widgetZone, object additionalData)
    {
        // Runs on every render of the payment form, so a deleted or disabled task is restored the
        // next time a customer reaches checkout.
        await ScheduleTaskAsync();
        // Settings are read for the active store scope, so a multi-store setup gets that store's
        // installment option and any other values the helper uses.
        var paymentSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(await _storeContext.GetActiveStoreScopeConfigurationAsync());
        (decimal total, List<ShoppingCartItem> shoppingCartItems) = await HelperApiOptions.GetOrderTotalAsync(_shoppingCartService, _workContext, _storeContext,
            _orderTotalCalculationService, _currencyService, paymentSettings);

        // The form always starts at a single installment; whether installments can be picked at
        // all comes from the settings.
        var model = new PaymentInfoModel
        {
            Total = total,
            NumberOfInstallment = 1,
            Installment = paymentSettings.IsInstallment,
        };

        // The session key is the type name, and the same key is used for both writes below, so
        // reads and writes stay paired.
        var paymentOrder = await _httpContextAccessor.HttpContext.Session.GetAsync<HalkBankPosOrder>(nameof(HalkBankPosOrder));
        if (paymentOrder is not null)
        {
            //update current payment
            paymentOrder.CustomerId = (await _workContext.GetCurrentCustomerAsync()).Id;
            paymentOrder.Email = (await _workContext.GetCurrentCustomerAsync()).Email;
            // Both amounts are overwritten with the current total, so a cart that changed since
            // the last render replaces the earlier amounts.
            paymentOrder.TotalAmount = total;
            paymentOrder.PaymentAmount = total;
            paymentOrder.UserIpAddress = _webHelper.GetCurrentIpAddress();
            paymentOrder.UserAgent = _httpContextAccessor.HttpContext.Request.Headers[HeaderNames.UserAgent];

            // The stored record is updated first, then the session copy is rewritten, because the
            // session holds a serialized copy that would otherwise keep the old values.
            await _bankOrderService.UpdateBankOrder(paymentOrder);
            await _httpContextAccessor.HttpContext.Session.SetAsync(nameof(HalkBankPosOrder), paymentOrder);
        }
        else
        {
            //add new payment
            paymentOrder = new HalkBankPosOrder
            {
                CustomerId = (await _workContext.GetCurrentCustomerAsync()).Id,
                Email = (await _workContext.GetCurrentCustomerAsync()).Email,
                TotalAmount = total,
                UserIpAddress = _webHelper.GetCurrentIpAddress(),
                UserAgent = _httpContextAccessor.HttpContext.Request.Headers[HeaderNames.UserAgent]
            };

            paymentOrder.MarkAsCreated();
            // The new record is inserted before it is put into the session, so the session copy is
            // the one that was stored.
            await _bankOrderService.InsertBankOrder(paymentOrder);
            await _httpContextAccessor.HttpContext.Session.SetAsync(nameof(HalkBankPosOrder), paymentOrder);
        }
        return View("~/Plugins/Payments.HalkBankPos/Views/PaymentInfo.cshtml", model);
    }
}
