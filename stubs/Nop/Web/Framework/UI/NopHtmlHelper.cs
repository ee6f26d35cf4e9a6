// Stand-in for nopCommerce 4.70: Nop.Web.Framework.UI's INopHtmlHelper and NopHtmlHelper (the page's css and scripts, one per request) and ResourceLocation.
using System.Text;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.UI;

public enum ResourceLocation
{
    Head,
    Footer
}

public interface INopHtmlHelper
{
    /// <summary>
    /// Takes only a source; nopCommerce's methods also take a debug source and a bundling flag.
    /// </summary>
    void AddCssFileParts(string src);
    void AddScriptParts(ResourceLocation location, string src);
    IHtmlContent GenerateCssFiles();
    IHtmlContent GenerateScripts(ResourceLocation location);
    string GetRouteName();
}

public class NopHtmlHelper(IHttpContextAccessor httpContextAccessor) : INopHtmlHelper
{
    private readonly List<string> _cssFiles = new();
    private readonly Dictionary<ResourceLocation, List<string>> _scripts = new();

    private static void Add(List<string> list, string src)
    {
        if (!string.IsNullOrEmpty(src) && !list.Contains(src))
            list.Add(src);
    }

    public void AddCssFileParts(string src) => Add(_cssFiles, src);

    public void AddScriptParts(ResourceLocation location, string src)
    {
        if (!_scripts.TryGetValue(location, out var scripts))
            _scripts[location] = scripts = new List<string>();
        Add(scripts, src);
    }

    private IHtmlContent Generate(IEnumerable<string> sources, string format)
    {
        var html = new StringBuilder();
        foreach (var src in sources)
        {
            // "~/" is the application's base path
            var url = src.StartsWith("~/") ? $"{httpContextAccessor.HttpContext?.Request.PathBase}{src[1..]}" : src;
            html.AppendLine(string.Format(format, HtmlEncoder.Default.Encode(url)));
        }
        return new HtmlString(html.ToString());
    }

    public IHtmlContent GenerateCssFiles() =>
        Generate(_cssFiles, "<link href=\"{0}\" rel=\"stylesheet\" type=\"text/css\" />");

    public IHtmlContent GenerateScripts(ResourceLocation location) =>
        Generate(_scripts.GetValueOrDefault(location) ?? new List<string>(), "<script src=\"{0}\"></script>");

    public string GetRouteName() =>
        httpContextAccessor.HttpContext?.GetEndpoint()?.Metadata.GetMetadata<IRouteNameMetadata>()?.RouteName;
}
