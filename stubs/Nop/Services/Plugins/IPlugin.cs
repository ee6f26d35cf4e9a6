// Stand-in for nopCommerce 4.70: Nop.Services.Plugins.IPlugin.
namespace Nop.Services.Plugins;

public interface IPlugin
{
    /// <summary>URL of the plug-in's configuration page</summary>
    string GetConfigurationPageUrl();

    PluginDescriptor PluginDescriptor { get; set; }

    Task InstallAsync();

    Task UninstallAsync();
}
