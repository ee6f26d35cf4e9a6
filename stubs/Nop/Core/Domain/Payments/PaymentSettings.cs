// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Payments.PaymentSettings.
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Payments;

public class PaymentSettings : ISettings
{
    /// <summary>System names of the active payment methods</summary>
    public List<string> ActivePaymentMethodSystemNames { get; set; } = new();
}
