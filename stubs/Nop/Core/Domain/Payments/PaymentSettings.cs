// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Payments' PaymentSettings and PaymentStatus.
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Payments;

public class PaymentSettings : ISettings
{
    public List<string> ActivePaymentMethodSystemNames { get; set; } = new();
}

public enum PaymentStatus
{
    Pending = 10,
    Paid = 30,
    Refunded = 40
}
