// Stand-in for nopCommerce 4.70: Nop.Core.Configuration.ISettings, the marker of settings classes.
namespace Nop.Core.Configuration;

public interface ISettings
{
}
