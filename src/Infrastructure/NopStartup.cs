using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Infrastructure;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Web.Framework.Infrastructure.Extensions;
using LicenceProtected.Services;

namespace Nop.Plugin.Payments.HalkBankPos.Infrastructure;

/// <summary>
/// Registers the plugin's view lookup and services with nopCommerce at startup. Order 11 sets where
/// this runs relative to other INopStartup implementations.
/// </summary>
public class NopStartup : INopStartup
{
    /// <summary>
    /// Add and configure any of the middleware
    /// </summary>
    /// <param name="services">Collection of service descriptors</param>
    /// <param name="configuration">Configuration of the application</param>
    public void ConfigureServices(IServiceCollection services, IConfiguration configuration)
    {
        // The expander must be added here so plugin views are found before the default locations.
        services.Configure<RazorViewEngineOptions>(options =>
        {
            options.ViewLocationExpanders.Add(new ViewLocationExpander());
        });

        //service
        services.AddScoped<IHalkBankOrderService, HalkBankOrderService>();

        // Scoped registration gives one instance per request, and HalkBankOrderService and
        // ControlManager follow the same rule.
        services.AddScoped<ILicenseService, LicenceService>();

        services.AddScoped<ControlManager>();

    }

    /// <summary>
    /// Configure the using of added middleware
    /// </summary>
    /// <param name="application">Builder for configuring an application's request pipeline</param>
    public void Configure(IApplicationBuilder application)
    {
    }

    /// <summary>
    /// Gets order of this startup configuration implementation
    /// </summary>
    public int Order => 11;
}
