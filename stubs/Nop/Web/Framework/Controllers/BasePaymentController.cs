// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Controllers.BasePaymentController, the base of payment plug-in controllers.
namespace Nop.Web.Framework.Controllers;

/// <summary>
/// Base controller for payment plugins
/// </summary>
public abstract class BasePaymentController : BaseController
{
}
