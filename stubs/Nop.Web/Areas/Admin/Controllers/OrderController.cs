// Stand-in for nopCommerce 4.70's store program admin order pages: the order list, the order page with its widgets, the refund.
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Cms;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Services.Plugins;
using Nop.Web.Areas.Admin.Models;
using Nop.Web.Framework.Infrastructure;

namespace Nop.Web.Areas.Admin.Controllers;

public class OrderController : BaseAdminController
{
    private readonly IOrderService _orderService;
    private readonly IOrderProcessingService _orderProcessingService;
    private readonly INotificationService _notificationService;
    private readonly IEnumerable<PluginDescriptor> _pluginDescriptors;

    public OrderController(IOrderService orderService, IOrderProcessingService orderProcessingService,
        INotificationService notificationService, IEnumerable<PluginDescriptor> pluginDescriptors)
    {
        _orderService = orderService;
        _orderProcessingService = orderProcessingService;
        _notificationService = notificationService;
        _pluginDescriptors = pluginDescriptors;
    }

    public async Task<IActionResult> List()
    {
        return View(await _orderService.SearchOrdersAsync());
    }

    public async Task<IActionResult> Edit(int id)
    {
        var order = await _orderService.GetOrderByIdAsync(id);
        if (order == null || order.Deleted)
            return RedirectToAction("List");

        var model = new OrderPageModel { Order = order, Notes = await _orderService.GetOrderNotesByOrderIdAsync(order.Id) };
        var zone = AdminWidgetZones.OrderDetailsBlock;
        foreach (var descriptor in _pluginDescriptors.Where(d => typeof(IWidgetPlugin).IsAssignableFrom(d.PluginType)))
        {
            var widget = descriptor.Instance<IWidgetPlugin>(HttpContext.RequestServices);
            if ((await widget.GetWidgetZonesAsync()).Contains(zone, StringComparer.InvariantCultureIgnoreCase))
                model.Widgets.Add((widget.GetWidgetViewComponent(zone), zone));
        }

        return View(model);
    }

    /// <summary>
    /// No ManageOrders permission check guards this action or the others here, whereas nopCommerce
    /// checks that permission first and denies access without it.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> Refund(int id)
    {
        var order = await _orderService.GetOrderByIdAsync(id);
        if (order == null || order.Deleted)
            return RedirectToAction("List");

        var errors = await _orderProcessingService.RefundAsync(order);
        foreach (var error in errors)
            _notificationService.ErrorNotification(error);
        if (!errors.Any())
            _notificationService.SuccessNotification("The order has been refunded");

        return RedirectToAction("Edit", new { id = order.Id });
    }
}
