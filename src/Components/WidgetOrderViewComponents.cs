/*
 * Adds a HalkBank panel to the admin order-details page. It shows nothing unless it is rendered in
 * the order-details zone, the payment plugin is active and order data is passed in. Otherwise it
 * resolves the order from that data and finds the matching bank record by the order's GUID. It
 * then shows the bank amount and the order's authorization transaction id.
 */
using Microsoft.AspNetCore.Mvc;
using Nop.Data;
using Nop.Plugin.Payments.HalkBankPos.Models;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Payments;
using Nop.Web.Framework.Components;
using System.Threading.Tasks;
using Nop.Services.Orders;
using Nop.Web.Framework.Infrastructure;

namespace Nop.Plugin.Payments.HalkBankPos.Components;

/// <summary>
/// Registered under a constant name so widget code can refer to this component by that name.
/// </summary>
[ViewComponent(Name = HalkBankPosDefault.WIDGET_ORDER_VIEW_COMPONENT)]
public class WidgetOrderViewComponents : NopViewComponent
{
    private readonly IPaymentPluginManager _paymentPluginManager;
    private readonly IHalkBankOrderService _bankOrderService;
    private readonly IOrderService _orderService;

    public WidgetOrderViewComponents(IPaymentPluginManager paymentPluginManager, IHalkBankOrderService bankOrderService, IOrderService orderService)
    {
        _paymentPluginManager = paymentPluginManager;
        _bankOrderService = bankOrderService;
        _orderService = orderService;
    }

    public async Task<IViewComponentResult> InvokeAsync(string widgetZone, object additionalData)
    {
        // A null zone makes the null-conditional call yield null, which is not true, so it also
        // returns empty; the match ignores case.
        if (widgetZone?.Equals(AdminWidgetZones.OrderDetailsBlock, System.StringComparison.InvariantCultureIgnoreCase) != true)
            return Content(string.Empty);

        if (!await _paymentPluginManager.IsPluginActiveAsync(HalkBankPosDefault.SystemName))
            return Content(string.Empty);

        if (string.IsNullOrEmpty(widgetZone) || additionalData is null)
            return Content(string.Empty);

        // Reads a public Id property by reflection, so the passed object must expose an int Id.
        var orderId = (int)additionalData.GetType().GetProperty("Id").GetValue(additionalData, null);
        var order = await _orderService.GetOrderByIdAsync(orderId);
        var bankOrder = await _bankOrderService.GetBankOrderGuidId(order.OrderGuid);

        // Orders with no bank record render nothing.
        if (bankOrder is null)
        {
            return Content(string.Empty);
        }

        var model = new OrderControlModel()
        {
            OrderGuid = order.OrderGuid,
            OrderId = order.Id,
            Amount = bankOrder.TotalAmount,
            TransactionId = order.AuthorizationTransactionId
        };

        return View("~/Plugins/Payments.HalkBankPos/Views/_CreateOrUpdate.Order.cshtml", model);
    }
}
