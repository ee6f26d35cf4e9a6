// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Menu.IAdminMenuPlugin, a plug-in that adds to the admin menu.
namespace Nop.Web.Framework.Menu;

/// <summary>
/// Plugin that adds nodes to the admin menu
/// </summary>
public interface IAdminMenuPlugin
{
    Task ManageSiteMapAsync(SiteMapNode rootNode);
}
