// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Events.PageRenderingEvent, published while a page is rendered.
using Nop.Web.Framework.UI;

namespace Nop.Web.Framework.Events;

public class PageRenderingEvent
{
    public PageRenderingEvent(INopHtmlHelper helper)
    {
        Helper = helper;
    }

    public INopHtmlHelper Helper { get; }

    public string GetRouteName() => Helper?.GetRouteName();
}
