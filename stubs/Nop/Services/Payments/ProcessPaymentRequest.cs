// Stand-in for nopCommerce 4.70: Nop.Services.Payments.ProcessPaymentRequest, the payment data of an order being placed.
namespace Nop.Services.Payments;

public class ProcessPaymentRequest
{
    public int StoreId { get; set; }
    public int CustomerId { get; set; }
    public Guid OrderGuid { get; set; }
    public DateTime? OrderGuidGeneratedOnUtc { get; set; }
    public decimal OrderTotal { get; set; }
    public string PaymentMethodSystemName { get; set; }
    public string CreditCardType { get; set; }
    public string CreditCardName { get; set; }
    public string CreditCardNumber { get; set; }
    public int CreditCardExpireYear { get; set; }
    public int CreditCardExpireMonth { get; set; }
    public string CreditCardCvv2 { get; set; }
    public Dictionary<string, object> CustomValues { get; set; } = new();
}
