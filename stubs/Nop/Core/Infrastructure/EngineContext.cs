// Stand-in for nopCommerce 4.70: Nop.Core.Infrastructure.EngineContext, service lookup outside injection.
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Core.Infrastructure;

/// <summary>
/// Gives access to the program's services
/// </summary>
public static class EngineContext
{
    /// <summary>
    /// Gets or sets the root service provider (set by the host)
    /// </summary>
    public static IServiceProvider ServiceProvider { get; set; }

    /// <summary>
    /// Resolves a service from the current request's services, or from a new scope when there is no request
    /// </summary>
    public static T Resolve<T>()
    {
        var httpContext = ServiceProvider.GetService<IHttpContextAccessor>()?.HttpContext;
        var provider = httpContext?.RequestServices ?? ServiceProvider.CreateScope().ServiceProvider;

        return provider.GetService<T>();
    }
}
