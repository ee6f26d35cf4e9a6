// Stand-in for nopCommerce 4.70: Nop.Core.Infrastructure.INopStartup, a plug-in's start-up hook.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Core.Infrastructure;

/// <summary>
/// Represents object for configuring services and middleware on application startup
/// </summary>
public interface INopStartup
{
    void ConfigureServices(IServiceCollection services, IConfiguration configuration);

    void Configure(IApplicationBuilder application);

    int Order { get; }
}
