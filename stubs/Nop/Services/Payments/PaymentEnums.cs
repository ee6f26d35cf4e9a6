// Stand-in for nopCommerce 4.70: the enums RecurringPaymentType and PaymentMethodType of Nop.Services.Payments.
namespace Nop.Services.Payments;

public enum RecurringPaymentType
{
    NotSupported = 0,
    Manual = 10,
    Automatic = 20
}

public enum PaymentMethodType
{
    Unknown = 0,
    Standard = 10,
    Redirection = 15,
    Button = 20
}
