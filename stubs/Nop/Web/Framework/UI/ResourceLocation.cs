// Stand-in for nopCommerce 4.70: Nop.Web.Framework.UI.ResourceLocation, where a script goes on the page.
namespace Nop.Web.Framework.UI;

/// <summary>
/// Represents the location of a resource on the page
/// </summary>
public enum ResourceLocation
{
    Head,
    Footer
}
