// Stand-in for nopCommerce 4.70: Nop.Services.Payments' IPaymentPluginManager (the payment plug-ins the host found) and IPaymentService.
using Nop.Core.Domain.Payments;
using Nop.Services.Configuration;
using Nop.Services.Plugins;

namespace Nop.Services.Payments;

public interface IPaymentPluginManager
{
    Task<IList<IPaymentMethod>> LoadAllPluginsAsync();
    Task<IPaymentMethod> LoadPluginBySystemNameAsync(string systemName);
    Task<IList<IPaymentMethod>> LoadActivePluginsAsync();
    bool IsPluginActive(IPaymentMethod paymentMethod);
    Task<bool> IsPluginActiveAsync(string systemName);
}

public interface IPaymentService
{
    Task GenerateOrderGuidAsync(ProcessPaymentRequest processPaymentRequest);
    Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest);
}

public class PaymentPluginManager(IEnumerable<PluginDescriptor> pluginDescriptors, IServiceProvider serviceProvider,
    ISettingService settingService) : IPaymentPluginManager
{
    // one instance of each plug-in per scope (request)
    private readonly Dictionary<string, IPaymentMethod> _instances = new(StringComparer.OrdinalIgnoreCase);

    private IPaymentMethod Load(PluginDescriptor descriptor)
    {
        if (!_instances.TryGetValue(descriptor.SystemName, out var instance))
            _instances[descriptor.SystemName] = instance = descriptor.Instance<IPaymentMethod>(serviceProvider);
        return instance;
    }

    /// <summary>
    /// nopCommerce also drops plug-ins limited to other stores or customer roles, while here every
    /// payment descriptor the container holds counts.
    /// </summary>
    private IEnumerable<PluginDescriptor> PaymentDescriptors() =>
        pluginDescriptors.Where(d => d.PluginType != null && typeof(IPaymentMethod).IsAssignableFrom(d.PluginType));

    public Task<IList<IPaymentMethod>> LoadAllPluginsAsync() => Task.FromResult<IList<IPaymentMethod>>(PaymentDescriptors().Select(Load).ToList());

    public Task<IPaymentMethod> LoadPluginBySystemNameAsync(string systemName)
    {
        var descriptor = PaymentDescriptors().FirstOrDefault(d => string.Equals(d.SystemName, systemName, StringComparison.OrdinalIgnoreCase));
        return Task.FromResult(descriptor == null ? null : Load(descriptor));
    }

    public async Task<IList<IPaymentMethod>> LoadActivePluginsAsync() => (await LoadAllPluginsAsync()).Where(IsPluginActive).ToList();

    public bool IsPluginActive(IPaymentMethod paymentMethod) => paymentMethod?.PluginDescriptor != null && settingService
        .LoadSetting<PaymentSettings>().ActivePaymentMethodSystemNames.Contains(paymentMethod.PluginDescriptor.SystemName, StringComparer.OrdinalIgnoreCase);

    public async Task<bool> IsPluginActiveAsync(string systemName) => IsPluginActive(await LoadPluginBySystemNameAsync(systemName));
}

public class PaymentService(IPaymentPluginManager paymentPluginManager) : IPaymentService
{
    public Task GenerateOrderGuidAsync(ProcessPaymentRequest processPaymentRequest)
    {
        ArgumentNullException.ThrowIfNull(processPaymentRequest);
        if (processPaymentRequest.OrderGuid == Guid.Empty)
        {
            processPaymentRequest.OrderGuid = Guid.NewGuid();
            processPaymentRequest.OrderGuidGeneratedOnUtc = DateTime.UtcNow;
        }
        return Task.CompletedTask;
    }

    public async Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest)
    {
        var order = postProcessPaymentRequest?.Order ?? throw new ArgumentNullException(nameof(postProcessPaymentRequest));
        if (order.PaymentStatus == PaymentStatus.Paid)
            return;
        // nopCommerce throws NopException here, while this stub throws InvalidOperationException.
        var paymentMethod = await paymentPluginManager.LoadPluginBySystemNameAsync(order.PaymentMethodSystemName)
            ?? throw new InvalidOperationException("Payment method couldn't be loaded");
        await paymentMethod.PostProcessPaymentAsync(postProcessPaymentRequest);
    }
}
