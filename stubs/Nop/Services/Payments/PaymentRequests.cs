// Stand-in for nopCommerce 4.70: the request classes of Nop.Services.Payments (post-process, capture, refund, void, cancel recurring).
using Nop.Core.Domain.Orders;

namespace Nop.Services.Payments;

public class PostProcessPaymentRequest
{
    public Order Order { get; set; }
}

public class CapturePaymentRequest
{
    public Order Order { get; set; }
}

public class RefundPaymentRequest
{
    public Order Order { get; set; }
    public decimal AmountToRefund { get; set; }
    public bool IsPartialRefund { get; set; }
}

public class VoidPaymentRequest
{
    public Order Order { get; set; }
}

public class CancelRecurringPaymentRequest
{
    public Order Order { get; set; }
}
