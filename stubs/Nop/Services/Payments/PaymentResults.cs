// Stand-in for nopCommerce 4.70: the result classes of Nop.Services.Payments (process, capture, refund, void, cancel recurring).
using Nop.Core.Domain.Payments;

namespace Nop.Services.Payments;

public abstract class PaymentResultBase
{
    public IList<string> Errors { get; set; } = new List<string>();

    public bool Success => !Errors.Any();

    public void AddError(string error) => Errors.Add(error);
}

public class ProcessPaymentResult : PaymentResultBase
{
    public string AvsResult { get; set; }
    public string Cvv2Result { get; set; }
    public string AuthorizationTransactionCode { get; set; }
    public string AuthorizationTransactionId { get; set; }
    public string AuthorizationTransactionResult { get; set; }
    public string CaptureTransactionId { get; set; }
    public string CaptureTransactionResult { get; set; }
    /// <summary>Whether the order may keep the card data (encrypted)</summary>
    public bool AllowStoringCreditCardNumber { get; set; }
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class CapturePaymentResult : PaymentResultBase
{
    public string CaptureTransactionId { get; set; }
    public string CaptureTransactionResult { get; set; }
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class RefundPaymentResult : PaymentResultBase
{
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class VoidPaymentResult : PaymentResultBase
{
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class CancelRecurringPaymentResult : PaymentResultBase
{
}
