// Stand-in for nopCommerce 4.70's store program pages: the cart (ShoppingCartController.Cart) and adding a product to it.
using Microsoft.AspNetCore.Mvc;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Services.Catalog;
using Nop.Services.Directory;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Web.Framework.Controllers;
using Nop.Web.Models;

namespace Nop.Web.Controllers;

public class ShoppingCartController : BaseController
{
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IOrderTotalCalculationService _orderTotalCalculationService;
    private readonly IProductService _productService;
    private readonly ICurrencyService _currencyService;
    private readonly INotificationService _notificationService;
    private readonly IWorkContext _workContext;
    private readonly IStoreContext _storeContext;

    public ShoppingCartController(IShoppingCartService shoppingCartService, IOrderTotalCalculationService orderTotalCalculationService,
        IProductService productService, ICurrencyService currencyService, INotificationService notificationService,
        IWorkContext workContext, IStoreContext storeContext)
    {
        _shoppingCartService = shoppingCartService;
        _orderTotalCalculationService = orderTotalCalculationService;
        _productService = productService;
        _currencyService = currencyService;
        _notificationService = notificationService;
        _workContext = workContext;
        _storeContext = storeContext;
    }

    public async Task<IActionResult> Cart()
    {
        var currency = await _workContext.GetWorkingCurrencyAsync();
        var cart = await _shoppingCartService.GetShoppingCartAsync(await _workContext.GetCurrentCustomerAsync(),
            ShoppingCartType.ShoppingCart, (await _storeContext.GetCurrentStoreAsync()).Id);
        var model = new CartModel { WorkingCurrency = currency };
        foreach (var item in cart)
        {
            var product = await _productService.GetProductByIdAsync(item.ProductId);
            // Here a line total is the bare product price times the quantity. nopCommerce prices a
            // line through its price calculation, with discounts, tier prices and tax.
            model.Lines.Add((item, product, await _currencyService.ConvertFromPrimaryStoreCurrencyAsync(product.Price * item.Quantity, currency)));
        }

        var (total, _, _, _, _, _) = await _orderTotalCalculationService.GetShoppingCartTotalAsync(cart);
        model.Total = await _currencyService.ConvertFromPrimaryStoreCurrencyAsync(total ?? decimal.Zero, currency);

        return View(model);
    }

    [HttpPost]
    public async Task<IActionResult> AddProductToCart(int productId, int quantity = 1)
    {
        var product = await _productService.GetProductByIdAsync(productId);
        var warnings = await _shoppingCartService.AddToCartAsync(await _workContext.GetCurrentCustomerAsync(), product,
            ShoppingCartType.ShoppingCart, (await _storeContext.GetCurrentStoreAsync()).Id, quantity);
        foreach (var warning in warnings)
            _notificationService.ErrorNotification(warning);

        return RedirectToRoute("ShoppingCart");
    }
}
