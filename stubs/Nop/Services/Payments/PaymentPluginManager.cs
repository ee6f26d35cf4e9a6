// Stand-in for nopCommerce 4.70: Nop.Services.Payments.PaymentPluginManager, loading the payment plug-ins the host found.
using Nop.Core.Domain.Payments;
using Nop.Services.Configuration;
using Nop.Services.Plugins;

namespace Nop.Services.Payments;

public class PaymentPluginManager : IPaymentPluginManager
{
    private readonly IEnumerable<PluginDescriptor> _pluginDescriptors;
    private readonly IServiceProvider _serviceProvider;
    private readonly ISettingService _settingService;
    // one instance of each plug-in per scope (request)
    private readonly Dictionary<string, IPaymentMethod> _instances = new(StringComparer.OrdinalIgnoreCase);

    public PaymentPluginManager(IEnumerable<PluginDescriptor> pluginDescriptors, IServiceProvider serviceProvider, ISettingService settingService)
    {
        _pluginDescriptors = pluginDescriptors;
        _serviceProvider = serviceProvider;
        _settingService = settingService;
    }

    private IPaymentMethod Load(PluginDescriptor descriptor)
    {
        if (!_instances.TryGetValue(descriptor.SystemName, out var instance))
            _instances[descriptor.SystemName] = instance = descriptor.Instance<IPaymentMethod>(_serviceProvider);
        return instance;
    }

    private IEnumerable<PluginDescriptor> PaymentDescriptors() => _pluginDescriptors
        .Where(d => d.PluginType != null && typeof(IPaymentMethod).IsAssignableFrom(d.PluginType))
        .OrderBy(d => d.DisplayOrder);

    public Task<IList<IPaymentMethod>> LoadAllPluginsAsync() =>
        Task.FromResult<IList<IPaymentMethod>>(PaymentDescriptors().Select(Load).ToList());

    public Task<IPaymentMethod> LoadPluginBySystemNameAsync(string systemName)
    {
        var descriptor = PaymentDescriptors()
            .FirstOrDefault(d => string.Equals(d.SystemName, systemName, StringComparison.OrdinalIgnoreCase));
        return Task.FromResult(descriptor == null ? null : Load(descriptor));
    }

    public async Task<IList<IPaymentMethod>> LoadActivePluginsAsync() =>
        (await LoadAllPluginsAsync()).Where(IsPluginActive).ToList();

    public bool IsPluginActive(IPaymentMethod paymentMethod)
    {
        if (paymentMethod?.PluginDescriptor == null)
            return false;
        var settings = _settingService.LoadSetting<PaymentSettings>();
        return settings.ActivePaymentMethodSystemNames
            .Contains(paymentMethod.PluginDescriptor.SystemName, StringComparer.OrdinalIgnoreCase);
    }

    public async Task<bool> IsPluginActiveAsync(string systemName) =>
        IsPluginActive(await LoadPluginBySystemNameAsync(systemName));
}
