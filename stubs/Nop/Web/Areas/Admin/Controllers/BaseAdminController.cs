// Stand-in for nopCommerce 4.70: Nop.Web.Areas.Admin.Controllers.BaseAdminController, the base of admin-area controllers.
using Microsoft.AspNetCore.Mvc;
using Nop.Web.Framework;
using Nop.Web.Framework.Controllers;

namespace Nop.Web.Areas.Admin.Controllers;

[Area(AreaNames.ADMIN)]
public abstract class BaseAdminController : BaseController
{
}
