// Stand-in for nopCommerce 4.70: Nop.Web.Framework.UI.NopHtmlHelper, the page's css and script parts (one per request).
using System.Text;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.UI;

/// <summary>
/// Collects the css files and scripts of the current page and writes their tags
/// </summary>
public class NopHtmlHelper : INopHtmlHelper
{
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly List<string> _cssFiles = new();
    private readonly Dictionary<ResourceLocation, List<string>> _scripts = new();

    public NopHtmlHelper(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    public void AddCssFileParts(string src)
    {
        if (!string.IsNullOrEmpty(src) && !_cssFiles.Contains(src))
            _cssFiles.Add(src);
    }

    public void AddScriptParts(ResourceLocation location, string src)
    {
        if (string.IsNullOrEmpty(src))
            return;

        if (!_scripts.TryGetValue(location, out var scripts))
            _scripts[location] = scripts = new List<string>();
        if (!scripts.Contains(src))
            scripts.Add(src);
    }

    public IHtmlContent GenerateCssFiles()
    {
        var html = new StringBuilder();
        foreach (var src in _cssFiles)
            html.AppendLine($"<link href=\"{HtmlEncoder.Default.Encode(ResolveUrl(src))}\" rel=\"stylesheet\" type=\"text/css\" />");

        return new HtmlString(html.ToString());
    }

    public IHtmlContent GenerateScripts(ResourceLocation location)
    {
        var html = new StringBuilder();
        if (_scripts.TryGetValue(location, out var scripts))
            foreach (var src in scripts)
                html.AppendLine($"<script src=\"{HtmlEncoder.Default.Encode(ResolveUrl(src))}\"></script>");

        return new HtmlString(html.ToString());
    }

    public string GetRouteName()
    {
        return _httpContextAccessor.HttpContext?.GetEndpoint()?.Metadata.GetMetadata<IRouteNameMetadata>()?.RouteName;
    }

    /// <summary>
    /// Turns "~/" into the application's base path
    /// </summary>
    private string ResolveUrl(string src)
    {
        if (!src.StartsWith("~/"))
            return src;

        return $"{_httpContextAccessor.HttpContext?.Request.PathBase}{src[1..]}";
    }
}
