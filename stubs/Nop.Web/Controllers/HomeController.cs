// Stand-in for nopCommerce 4.70's store program pages: the home page (HomeController) and the currency selector (CommonController.SetCurrency).
using Microsoft.AspNetCore.Mvc;
using Nop.Core;
using Nop.Services.Catalog;
using Nop.Services.Directory;
using Nop.Web.Framework.Controllers;
using Nop.Web.Models;

namespace Nop.Web.Controllers;

public class HomeController : BaseController
{
    private readonly IProductService _productService;
    private readonly ICurrencyService _currencyService;
    private readonly IWorkContext _workContext;

    public HomeController(IProductService productService, ICurrencyService currencyService, IWorkContext workContext)
    {
        _productService = productService;
        _currencyService = currencyService;
        _workContext = workContext;
    }

    public async Task<IActionResult> Index()
    {
        var currency = await _workContext.GetWorkingCurrencyAsync();
        var model = new HomeModel { WorkingCurrency = currency, Currencies = await _currencyService.GetAllCurrenciesAsync() };
        foreach (var product in await _productService.GetAllProductsDisplayedOnHomepageAsync())
            model.Products.Add((product, await _currencyService.ConvertFromPrimaryStoreCurrencyAsync(product.Price, currency)));

        return View(model);
    }

    public async Task<IActionResult> SetCurrency(int customerCurrency, string returnUrl = "")
    {
        var currency = await _currencyService.GetCurrencyByIdAsync(customerCurrency);
        if (currency != null)
            await _workContext.SetWorkingCurrencyAsync(currency);

        if (string.IsNullOrEmpty(returnUrl) || !Url.IsLocalUrl(returnUrl))
            return RedirectToRoute("Homepage");

        return Redirect(returnUrl);
    }
}
