// Stand-in for nopCommerce 4.70: Nop.Services.Plugins.BasePlugin.
namespace Nop.Services.Plugins;

public abstract class BasePlugin : IPlugin
{
    public PluginDescriptor PluginDescriptor { get; set; }

    public virtual string GetConfigurationPageUrl() => null;

    public virtual Task InstallAsync() => Task.CompletedTask;

    public virtual Task UninstallAsync() => Task.CompletedTask;
}
