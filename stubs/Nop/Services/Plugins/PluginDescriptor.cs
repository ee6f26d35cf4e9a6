// Stand-in for nopCommerce 4.70: Nop.Services.Plugins' IPlugin, BasePlugin and PluginDescriptor (read from a plug-in's plugin.json).
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Services.Plugins;

public interface IPlugin
{
    string GetConfigurationPageUrl();
    PluginDescriptor PluginDescriptor { get; set; }
    Task InstallAsync();
    Task UninstallAsync();
}

public abstract class BasePlugin : IPlugin
{
    public PluginDescriptor PluginDescriptor { get; set; }
    public virtual string GetConfigurationPageUrl() => null;
    public virtual Task InstallAsync() => Task.CompletedTask;
    public virtual Task UninstallAsync() => Task.CompletedTask;
}

public class PluginDescriptor
{
    public string FriendlyName { get; set; }
    public string SystemName { get; set; }
    public string FileName { get; set; }
    // set by the host
    public Type PluginType { get; set; }
    public Assembly ReferencedAssembly { get; set; }

    public T Instance<T>(IServiceProvider serviceProvider) where T : class
    {
        var instance = ActivatorUtilities.CreateInstance(serviceProvider, PluginType);
        if (instance is IPlugin plugin)
            plugin.PluginDescriptor = this;
        return instance as T;
    }
}
