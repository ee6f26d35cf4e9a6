// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Menu's SiteMapNode (a node of the admin menu) and IAdminMenuPlugin.
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.Menu;

public class SiteMapNode
{
    public string SystemName { get; set; }
    public string Title { get; set; }
    public string ControllerName { get; set; }
    public string ActionName { get; set; }
    public RouteValueDictionary RouteValues { get; set; }
    public string Url { get; set; }
    public string IconClass { get; set; }
    public bool Visible { get; set; }
    public IList<SiteMapNode> ChildNodes { get; set; } = new List<SiteMapNode>();
}

public interface IAdminMenuPlugin
{
    Task ManageSiteMapAsync(SiteMapNode rootNode);
}
