// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Cms.WidgetSettings.
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Cms;

public class WidgetSettings : ISettings
{
    public List<string> ActiveWidgetSystemNames { get; set; } = new();
}
