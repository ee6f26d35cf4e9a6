// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Infrastructure.Extensions, the web framework's services.
using Microsoft.Extensions.DependencyInjection;
using Nop.Web.Framework.UI;

namespace Nop.Web.Framework.Infrastructure.Extensions;

/// <summary>
/// This stub registers only INopHtmlHelper, unlike nopCommerce's AddNopWebFramework, which also
/// sets up MVC and many other web services.
/// </summary>
public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddNopWebFramework(this IServiceCollection services) =>
        services.AddScoped<INopHtmlHelper, NopHtmlHelper>();
}
