// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Events.PageRenderingEvent, published while a page is rendered.
using Nop.Web.Framework.UI;

namespace Nop.Web.Framework.Events;

/// <summary>
/// Page rendering event
/// </summary>
public class PageRenderingEvent
{
    public PageRenderingEvent(INopHtmlHelper helper, string overriddenRouteName = null)
    {
        Helper = helper;
        OverriddenRouteName = overriddenRouteName;
    }

    /// <summary>
    /// Gets the page's HTML helper
    /// </summary>
    public INopHtmlHelper Helper { get; }

    /// <summary>
    /// Gets the route name given in place of the endpoint's one
    /// </summary>
    public string OverriddenRouteName { get; }

    /// <summary>
    /// Gets the route name of the page being rendered
    /// </summary>
    public string GetRouteName()
    {
        return OverriddenRouteName ?? Helper?.GetRouteName();
    }
}
