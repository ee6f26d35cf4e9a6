// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Payments.PaymentStatus.
namespace Nop.Core.Domain.Payments;

public enum PaymentStatus
{
    Pending = 10,
    Authorized = 20,
    Paid = 30,
    PartiallyRefunded = 35,
    Refunded = 40,
    Voided = 50
}
