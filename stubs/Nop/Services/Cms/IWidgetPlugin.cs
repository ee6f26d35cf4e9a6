// Stand-in for nopCommerce 4.70: Nop.Services.Cms.IWidgetPlugin.
using Nop.Services.Plugins;

namespace Nop.Services.Cms;

public interface IWidgetPlugin : IPlugin
{
    /// <summary>Whether to hide the widget in the admin's widget list</summary>
    bool HideInWidgetList { get; }

    Task<IList<string>> GetWidgetZonesAsync();

    /// <summary>Type of the view component rendering the widget in a zone</summary>
    Type GetWidgetViewComponent(string widgetZone);
}
