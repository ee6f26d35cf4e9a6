// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Controllers' BaseController, BasePaymentController and FormValueRequiredAttribute.
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Routing;
using Nop.Web.Framework.Security;

namespace Nop.Web.Framework.Controllers;

public abstract class BaseController : Controller
{
    /// <summary>
    /// This stub answers 403 directly, whereas nopCommerce's AccessDeniedView redirects to an
    /// access-denied page.
    /// </summary>
    protected virtual IActionResult AccessDeniedView() => new AccessDeniedResult();
}

public abstract class BasePaymentController : BaseController
{
}

public class FormValueRequiredAttribute(params string[] submitButtonNames) : ActionMethodSelectorAttribute
{
    public override bool IsValidForRequest(RouteContext routeContext, ActionDescriptor action)
    {
        var request = routeContext.HttpContext.Request;
        return request.HasFormContentType && submitButtonNames.Any(name => request.Form.ContainsKey(name));
    }
}
