// Stand-in for nopCommerce 4.70's plug-in manager: reads plugin.json, loads the assembly, joins its parts and installs it.
using System.Reflection;
using System.Runtime.Loader;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.AspNetCore.Mvc.Razor.Compilation;
using Newtonsoft.Json;
using Nop.Core.Domain.Payments;
using Nop.Core.Infrastructure;
using Nop.Services.Configuration;
using Nop.Services.Events;
using Nop.Services.Plugins;

namespace Nop.Web.Infrastructure;

public static class PluginLoader
{
    /// <summary>
    /// Plug-in assembly part whose views compile against the plug-in itself
    /// </summary>
    private class PluginAssemblyPart(Assembly assembly) : AssemblyPart(assembly), ICompilationReferencesProvider
    {
        public IEnumerable<string> GetReferencePaths() => [Assembly.Location];
    }

    public static IList<PluginDescriptor> LoadPlugins(string pluginsPath)
    {
        var plugins = new List<PluginDescriptor>();
        if (!Directory.Exists(pluginsPath))
            return plugins;

        foreach (var descriptionFile in Directory.GetFiles(pluginsPath, "plugin.json", SearchOption.AllDirectories))
        {
            var folder = Path.GetDirectoryName(descriptionFile)!;
            var descriptor = JsonConvert.DeserializeObject<PluginDescriptor>(File.ReadAllText(descriptionFile))!;
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                var path = Path.Combine(folder, name.Name + ".dll");
                return File.Exists(path) ? context.LoadFromAssemblyPath(path) : null;
            };

            Assembly assembly;
            try
            {
                //already known to the program (a test that references the plug-in)
                assembly = Assembly.Load(new AssemblyName(Path.GetFileNameWithoutExtension(descriptor.FileName)));
            }
            catch (FileNotFoundException)
            {
                assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(Path.Combine(folder, descriptor.FileName));
            }

            descriptor.ReferencedAssembly = assembly;
            descriptor.PluginType = assembly.GetTypes().First(t => typeof(IPlugin).IsAssignableFrom(t) && t is { IsClass: true, IsAbstract: false });
            plugins.Add(descriptor);
        }

        return plugins;
    }

    public static IEnumerable<T> Instances<T>(IEnumerable<PluginDescriptor> plugins) =>
        plugins.SelectMany(p => p.ReferencedAssembly.GetTypes())
            .Where(t => typeof(T).IsAssignableFrom(t) && t is { IsClass: true, IsAbstract: false })
            .Select(t => (T)Activator.CreateInstance(t)!);

    public static IEnumerable<INopStartup> Startups(IEnumerable<PluginDescriptor> plugins) =>
        Instances<INopStartup>(plugins).OrderBy(s => s.Order);

    public static void AddPluginServices(IServiceCollection services, IMvcBuilder mvc, PluginDescriptor descriptor, IConfiguration configuration)
    {
        mvc.ConfigureApplicationPartManager(manager => manager.ApplicationParts.Add(new PluginAssemblyPart(descriptor.ReferencedAssembly)));
        foreach (var startup in Startups([descriptor]))
            startup.ConfigureServices(services, configuration);

        //event consumers, as nopCommerce finds them
        foreach (var type in descriptor.ReferencedAssembly.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false }))
        foreach (var consumer in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IConsumer<>)))
            services.AddScoped(consumer, type);
    }

    public static async Task InstallPluginAsync(IServiceProvider services, PluginDescriptor descriptor)
    {
        using var scope = services.CreateScope();
        var plugin = descriptor.Instance<IPlugin>(scope.ServiceProvider);
        await plugin.InstallAsync();
        // Every installed plug-in, whatever its kind, is listed as an active payment method;
        // installing in nopCommerce makes no method active.
        await SetActiveAsync(scope.ServiceProvider, descriptor, true);
    }

    public static async Task UninstallPluginAsync(IServiceProvider services, PluginDescriptor descriptor)
    {
        var plugin = descriptor.Instance<IPlugin>(services);
        await plugin.UninstallAsync();
        await SetActiveAsync(services, descriptor, false);
    }

    private static async Task SetActiveAsync(IServiceProvider services, PluginDescriptor descriptor, bool active)
    {
        var settingService = services.GetRequiredService<ISettingService>();
        var paymentSettings = await settingService.LoadSettingAsync<PaymentSettings>();
        paymentSettings.ActivePaymentMethodSystemNames.Remove(descriptor.SystemName);
        if (active)
            paymentSettings.ActivePaymentMethodSystemNames.Add(descriptor.SystemName);
        await settingService.SaveSettingAsync(paymentSettings);
    }
}
