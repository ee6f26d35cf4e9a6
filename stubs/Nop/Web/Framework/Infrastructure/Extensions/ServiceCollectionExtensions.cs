// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Infrastructure.Extensions, the web framework's services.
using Microsoft.Extensions.DependencyInjection;
using Nop.Web.Framework.UI;

namespace Nop.Web.Framework.Infrastructure.Extensions;

/// <summary>
/// Service collection extensions
/// </summary>
public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Registers the web framework's services (the per-request INopHtmlHelper)
    /// </summary>
    public static IServiceCollection AddNopWebFramework(this IServiceCollection services)
    {
        services.AddScoped<INopHtmlHelper, NopHtmlHelper>();

        return services;
    }
}
