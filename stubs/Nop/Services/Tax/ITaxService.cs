// Stand-in for nopCommerce 4.70: Nop.Services.Tax (the plug-in names the namespace only; the store charges no tax).
namespace Nop.Services.Tax;

public interface ITaxService
{
}
