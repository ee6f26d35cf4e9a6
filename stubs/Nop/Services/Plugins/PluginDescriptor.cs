// Stand-in for nopCommerce 4.70: Nop.Services.Plugins.PluginDescriptor, read from a plug-in's plugin.json.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace Nop.Services.Plugins;

public class PluginDescriptor
{
    public string Group { get; set; }
    public string FriendlyName { get; set; }
    public string SystemName { get; set; }
    public string Version { get; set; }
    public IList<string> SupportedVersions { get; set; } = new List<string>();
    public string Author { get; set; }
    public int DisplayOrder { get; set; }
    public string FileName { get; set; }
    public string Description { get; set; }

    /// <summary>The plug-in class (set by the host)</summary>
    [JsonIgnore]
    public Type PluginType { get; set; }

    /// <summary>The plug-in's assembly (set by the host)</summary>
    [JsonIgnore]
    public Assembly ReferencedAssembly { get; set; }

    /// <summary>Creates the plug-in class with its constructor services and sets its descriptor</summary>
    public T Instance<T>(IServiceProvider serviceProvider) where T : class
    {
        var instance = ActivatorUtilities.CreateInstance(serviceProvider, PluginType);
        if (instance is IPlugin plugin)
            plugin.PluginDescriptor = this;
        return instance as T;
    }
}
