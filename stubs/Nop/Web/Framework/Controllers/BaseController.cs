// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Controllers.BaseController, the base of the program's controllers.
using Microsoft.AspNetCore.Mvc;
using Nop.Web.Framework.Security;

namespace Nop.Web.Framework.Controllers;

/// <summary>
/// Base controller
/// </summary>
public abstract class BaseController : Controller
{
    /// <summary>
    /// Answers a request the current user may not make (403)
    /// </summary>
    protected virtual IActionResult AccessDeniedView()
    {
        return new AccessDeniedResult();
    }
}
