// Stand-in for nopCommerce 4.70: Nop.Core.Infrastructure's EngineContext (service lookup outside injection) and INopStartup.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Core.Infrastructure;

public static class EngineContext
{
    public static IServiceProvider ServiceProvider { get; set; }

    // from the request's services, or from a new scope when there is no request
    public static T Resolve<T>()
    {
        var httpContext = ServiceProvider.GetService<IHttpContextAccessor>()?.HttpContext;
        var provider = httpContext?.RequestServices ?? ServiceProvider.CreateScope().ServiceProvider;
        return provider.GetService<T>();
    }
}

public interface INopStartup
{
    void ConfigureServices(IServiceCollection services, IConfiguration configuration);
    void Configure(IApplicationBuilder application);
    int Order { get; }
}
