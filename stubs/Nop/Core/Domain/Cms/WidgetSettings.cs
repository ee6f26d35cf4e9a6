// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Cms.WidgetSettings (the plug-in names the namespace only).
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Cms;

public class WidgetSettings : ISettings
{
}
