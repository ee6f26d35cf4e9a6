/*
 * Adds the plugin's checkout styles and footer scripts to pages as they render, but only on the
 * two checkout routes and only while the payment method is active. nopCommerce raises a
 * PageRenderingEvent for each page, and HandleEventAsync either returns early or registers the
 * assets through the event's HTML helper.
 */
using System.Threading.Tasks;
using Nop.Services.Events;
using Nop.Services.Payments;
using Nop.Web.Framework.Events;
using Nop.Web.Framework.UI;

namespace Nop.Plugin.Payments.HalkBankPos.Services;

public class EventConsumer : IConsumer<PageRenderingEvent>
{
  private readonly IPaymentPluginManager _paymentPluginManager;

  public EventConsumer(IPaymentPluginManager paymentPluginManager)
  {
    _paymentPluginManager = paymentPluginManager;
  }

  public async Task HandleEventAsync(PageRenderingEvent eventMessage)
  {
    // Checked first, so no assets are added once the licence check has removed the method from the
    // active payment methods.
    if (!await _paymentPluginManager.IsPluginActiveAsync(HalkBankPosDefault.SystemName)) return;

    // Pages without a helper or route name are left untouched.
    if (eventMessage?.Helper?.GetRouteName() is null) return;

    var routeName = eventMessage.GetRouteName() ?? string.Empty;
    if (routeName == HalkBankPosDefault.CheckoutRouteName ||
        routeName == HalkBankPosDefault.OnePageCheckoutRouteName)
    {
      eventMessage.Helper.AddCssFileParts(HalkBankPosDefault.CreditCardStylePath);
      eventMessage.Helper.AddCssFileParts(HalkBankPosDefault.InstallmentTableStylePath);
      eventMessage.Helper.AddScriptParts(ResourceLocation.Footer, HalkBankPosDefault.SweetAlertScriptPath);
      eventMessage.Helper.AddScriptParts(ResourceLocation.Footer, HalkBankPosDefault.VuePath);
      eventMessage.Helper.AddScriptParts(ResourceLocation.Footer, HalkBankPosDefault.VueMaskPath);
      eventMessage.Helper.AddScriptParts(ResourceLocation.Footer, HalkBankPosDefault.AxiosPath);
    }
  }
}
