// Stand-in for nopCommerce 4.70's store program admin start page: the admin menu and the payment plug-ins.
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Payments;
using Nop.Services.Plugins;
using Nop.Web.Areas.Admin.Models;
using Nop.Web.Framework.Menu;

namespace Nop.Web.Areas.Admin.Controllers;

public class HomeController : BaseAdminController
{
    private readonly IEnumerable<PluginDescriptor> _pluginDescriptors;
    private readonly IPaymentPluginManager _paymentPluginManager;

    public HomeController(IEnumerable<PluginDescriptor> pluginDescriptors, IPaymentPluginManager paymentPluginManager)
    {
        _pluginDescriptors = pluginDescriptors;
        _paymentPluginManager = paymentPluginManager;
    }

    /// <summary>
    /// Unlike nopCommerce's dashboard start page, this one builds the plug-ins' admin menu and
    /// lists payment plug-ins with their active flag and configuration address.
    /// </summary>
    public async Task<IActionResult> Index()
    {
        var model = new AdminHomeModel { RootNode = new SiteMapNode { SystemName = "Home", Title = "Administration", Visible = true } };
        foreach (var descriptor in _pluginDescriptors.Where(d => typeof(IAdminMenuPlugin).IsAssignableFrom(d.PluginType)))
            await descriptor.Instance<IAdminMenuPlugin>(HttpContext.RequestServices).ManageSiteMapAsync(model.RootNode);

        foreach (var paymentMethod in await _paymentPluginManager.LoadAllPluginsAsync())
            model.PaymentMethods.Add((paymentMethod, _paymentPluginManager.IsPluginActive(paymentMethod), paymentMethod.GetConfigurationPageUrl()));

        return View(model);
    }
}
