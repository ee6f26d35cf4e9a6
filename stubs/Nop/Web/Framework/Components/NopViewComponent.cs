// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Components.NopViewComponent, the base of view components.
using Microsoft.AspNetCore.Mvc;

namespace Nop.Web.Framework.Components;

public abstract class NopViewComponent : ViewComponent
{
}
