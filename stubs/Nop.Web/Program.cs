// Stand-in for nopCommerce 4.70's store program (Nop.Web): starts the site, loads the plug-in from Plugins/, installs it.
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.FileProviders;
using Nop.Core.Infrastructure;
using Nop.Data;
using Nop.Services;
using Nop.Web.Framework.Infrastructure.Extensions;
using Nop.Web.Framework.Mvc.Routing;
using Nop.Web.Infrastructure;

namespace Nop.Web;

public class Program
{
    public static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        var pluginsPath = Path.Combine(builder.Environment.ContentRootPath, "Plugins");
        var plugins = PluginLoader.LoadPlugins(pluginsPath);

        //a fresh in-memory database at each start, alive while one connection stays open
        var connectionString = $"Data Source=nop-{Guid.NewGuid():N};Mode=Memory;Cache=Shared";
        var keepAlive = new SqliteConnection(connectionString);
        keepAlive.Open();
        builder.Services.AddSingleton(keepAlive);

        builder.Services.AddNopServices();
        builder.Services.AddNopData(connectionString);
        builder.Services.AddNopWebFramework();
        builder.Services.AddHttpContextAccessor();
        builder.Services.AddSingleton<IActionContextAccessor, ActionContextAccessor>();
        builder.Services.AddHttpClient();
        builder.Services.AddDistributedMemoryCache();
        builder.Services.AddSession();
        var mvc = builder.Services.AddControllersWithViews().AddRazorRuntimeCompilation()
            // nopCommerce writes JSON with the property names as declared
            .AddJsonOptions(options => options.JsonSerializerOptions.PropertyNamingPolicy = null);
        foreach (var descriptor in plugins)
        {
            builder.Services.AddSingleton(descriptor);
            PluginLoader.AddPluginServices(builder.Services, mvc, descriptor, builder.Configuration);
        }

        var app = builder.Build();
        EngineContext.ServiceProvider = app.Services;
        app.Services.ApplyUpMigrations(plugins.Select(p => p.ReferencedAssembly).ToArray());
        // Every plug-in is installed at each start; in nopCommerce an admin installs a plug-in
        // once, by choice.
        foreach (var descriptor in plugins)
            PluginLoader.InstallPluginAsync(app.Services, descriptor).GetAwaiter().GetResult();

        app.UseStaticFiles();
        app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(pluginsPath), RequestPath = "/Plugins" });
        app.UseSession();
        app.UseRouting();
        foreach (var startup in PluginLoader.Startups(plugins))
            startup.Configure(app);
        foreach (var routeProvider in PluginLoader.Instances<IRouteProvider>(plugins).OrderByDescending(r => r.Priority))
            routeProvider.RegisterRoutes(app);
        RouteProvider.RegisterRoutes(app);
        app.MapControllerRoute("areaRoute", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
        app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
        app.Run();
    }
}
