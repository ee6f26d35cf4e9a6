// Stand-in for nopCommerce 4.70: Nop.Services.Payments.PaymentService.
using Nop.Core.Domain.Payments;

namespace Nop.Services.Payments;

public class PaymentService : IPaymentService
{
    private readonly IPaymentPluginManager _paymentPluginManager;

    public PaymentService(IPaymentPluginManager paymentPluginManager)
    {
        _paymentPluginManager = paymentPluginManager;
    }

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
        ArgumentNullException.ThrowIfNull(postProcessPaymentRequest?.Order);
        var order = postProcessPaymentRequest.Order;
        if (order.PaymentStatus == PaymentStatus.Paid)
            return;
        var paymentMethod = await _paymentPluginManager.LoadPluginBySystemNameAsync(order.PaymentMethodSystemName)
            ?? throw new InvalidOperationException("Payment method couldn't be loaded");
        await paymentMethod.PostProcessPaymentAsync(postProcessPaymentRequest);
    }

    public string GetMaskedCreditCardNumber(string creditCardNumber)
    {
        if (string.IsNullOrEmpty(creditCardNumber))
            return string.Empty;
        if (creditCardNumber.Length <= 4)
            return creditCardNumber;
        return new string('*', creditCardNumber.Length - 4) + creditCardNumber[^4..];
    }
}
