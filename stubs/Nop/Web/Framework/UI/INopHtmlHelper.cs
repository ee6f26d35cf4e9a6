// Stand-in for nopCommerce 4.70: Nop.Web.Framework.UI.INopHtmlHelper, the page's css and script parts.
using Microsoft.AspNetCore.Html;

namespace Nop.Web.Framework.UI;

/// <summary>
/// Collects the css files and scripts of the current page
/// </summary>
public interface INopHtmlHelper
{
    void AddCssFileParts(string src);

    void AddScriptParts(ResourceLocation location, string src);

    /// <summary>
    /// Writes a link tag for each css file
    /// </summary>
    IHtmlContent GenerateCssFiles();

    /// <summary>
    /// Writes a script tag for each script of the location
    /// </summary>
    IHtmlContent GenerateScripts(ResourceLocation location);

    /// <summary>
    /// Gets the route name of the current endpoint
    /// </summary>
    string GetRouteName();
}
