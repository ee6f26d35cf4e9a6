// Stand-in for nopCommerce 4.70: Nop.Services.Payments.IPaymentPluginManager.
namespace Nop.Services.Payments;

public interface IPaymentPluginManager
{
    Task<IList<IPaymentMethod>> LoadAllPluginsAsync();

    /// <summary>The payment method with this system name, or null</summary>
    Task<IPaymentMethod> LoadPluginBySystemNameAsync(string systemName);

    /// <summary>The payment methods listed in PaymentSettings.ActivePaymentMethodSystemNames</summary>
    Task<IList<IPaymentMethod>> LoadActivePluginsAsync();

    bool IsPluginActive(IPaymentMethod paymentMethod);

    Task<bool> IsPluginActiveAsync(string systemName);
}
