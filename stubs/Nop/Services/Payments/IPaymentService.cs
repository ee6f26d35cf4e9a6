// Stand-in for nopCommerce 4.70: Nop.Services.Payments.IPaymentService.
namespace Nop.Services.Payments;

public interface IPaymentService
{
    /// <summary>Gives the request a new order GUID when it has none</summary>
    Task GenerateOrderGuidAsync(ProcessPaymentRequest processPaymentRequest);

    /// <summary>Calls the order's payment method after the order is placed (nothing for a paid order)</summary>
    Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest);

    /// <summary>The card number with all but its last four digits masked</summary>
    string GetMaskedCreditCardNumber(string creditCardNumber);
}
