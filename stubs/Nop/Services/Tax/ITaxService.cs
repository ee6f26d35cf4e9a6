// Stand-in for nopCommerce 4.70: Nop.Services.Tax (the plug-in names the namespace; the stand-in store charges no tax, so nothing here is called).
namespace Nop.Services.Tax;

public interface ITaxService
{
}
