// Stand-in for nopCommerce 4.70's store program pages: the checkout steps (CheckoutController: payment method, payment info, completed).
using Microsoft.AspNetCore.Mvc;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Web.Framework.Controllers;
using Nop.Web.Models;

namespace Nop.Web.Controllers;

public class CheckoutController : BaseController
{
    private readonly IPaymentPluginManager _paymentPluginManager;
    private readonly IPaymentService _paymentService;
    private readonly IOrderProcessingService _orderProcessingService;
    private readonly IOrderService _orderService;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IWorkContext _workContext;
    private readonly IStoreContext _storeContext;

    public CheckoutController(IPaymentPluginManager paymentPluginManager, IPaymentService paymentService,
        IOrderProcessingService orderProcessingService, IOrderService orderService, IShoppingCartService shoppingCartService,
        IWorkContext workContext, IStoreContext storeContext)
    {
        _paymentPluginManager = paymentPluginManager;
        _paymentService = paymentService;
        _orderProcessingService = orderProcessingService;
        _orderService = orderService;
        _shoppingCartService = shoppingCartService;
        _workContext = workContext;
        _storeContext = storeContext;
    }

    private async Task<IList<ShoppingCartItem>> GetCartAsync() =>
        await _shoppingCartService.GetShoppingCartAsync(await _workContext.GetCurrentCustomerAsync(),
            ShoppingCartType.ShoppingCart, (await _storeContext.GetCurrentStoreAsync()).Id);

    /// <summary>The payment method of the checkout: the first active one</summary>
    private async Task<IPaymentMethod> GetPaymentMethodAsync() =>
        (await _paymentPluginManager.LoadActivePluginsAsync()).FirstOrDefault();

    private static PaymentInfoPageModel PrepareModel(IPaymentMethod paymentMethod) => new()
    {
        PaymentMethodName = paymentMethod?.PluginDescriptor.FriendlyName,
        PublicViewComponent = paymentMethod?.GetPublicViewComponent()
    };

    public async Task<IActionResult> PaymentMethod()
    {
        return View(await _paymentPluginManager.LoadActivePluginsAsync());
    }

    public async Task<IActionResult> PaymentInfo()
    {
        if (!(await GetCartAsync()).Any())
            return RedirectToRoute("ShoppingCart");

        return View(PrepareModel(await GetPaymentMethodAsync()));
    }

    [HttpPost, ActionName("PaymentInfo")]
    public async Task<IActionResult> EnterPaymentInfo(IFormCollection form)
    {
        if (!(await GetCartAsync()).Any())
            return RedirectToRoute("ShoppingCart");

        var paymentMethod = await GetPaymentMethodAsync();
        var model = PrepareModel(paymentMethod);
        if (paymentMethod == null)
            return View(model);

        model.Warnings = await paymentMethod.ValidatePaymentFormAsync(form);
        if (model.Warnings.Any())
            return View(model);

        var processPaymentRequest = await paymentMethod.GetPaymentInfoAsync(form);
        processPaymentRequest.StoreId = (await _storeContext.GetCurrentStoreAsync()).Id;
        processPaymentRequest.CustomerId = (await _workContext.GetCurrentCustomerAsync()).Id;
        processPaymentRequest.PaymentMethodSystemName = paymentMethod.PluginDescriptor.SystemName;

        // The order is placed straight from the payment info step. nopCommerce keeps the payment
        // request in the session and places the order on its separate confirm step.
        var placeOrderResult = await _orderProcessingService.PlaceOrderAsync(processPaymentRequest);
        if (!placeOrderResult.Success)
        {
            model.Warnings = placeOrderResult.Errors;
            return View(model);
        }

        await _paymentService.PostProcessPaymentAsync(new PostProcessPaymentRequest { Order = placeOrderResult.PlacedOrder });

        //the payment method redirected the shopper itself (as nopCommerce checks IWebHelper.IsRequestBeingRedirected)
        if (Response.StatusCode is >= 300 and < 400)
            return new EmptyResult();

        return RedirectToRoute("CheckoutCompleted", new { orderId = placeOrderResult.PlacedOrder.Id });
    }

    public async Task<IActionResult> Completed(int orderId)
    {
        var order = await _orderService.GetOrderByIdAsync(orderId);
        if (order == null || order.Deleted || order.CustomerId != (await _workContext.GetCurrentCustomerAsync()).Id)
            return RedirectToRoute("Homepage");

        return View(order);
    }
}
