// Stand-in for nopCommerce 4.70: Nop.Services.Payments' IPaymentMethod, its requests, results and enums.
using Microsoft.AspNetCore.Http;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Services.Plugins;

namespace Nop.Services.Payments;

public interface IPaymentMethod : IPlugin
{
    Task<ProcessPaymentResult> ProcessPaymentAsync(ProcessPaymentRequest processPaymentRequest);
    Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest);
    Task<bool> HidePaymentMethodAsync(IList<ShoppingCartItem> cart);
    Task<decimal> GetAdditionalHandlingFeeAsync(IList<ShoppingCartItem> cart);
    Task<CapturePaymentResult> CaptureAsync(CapturePaymentRequest capturePaymentRequest);
    Task<RefundPaymentResult> RefundAsync(RefundPaymentRequest refundPaymentRequest);
    Task<VoidPaymentResult> VoidAsync(VoidPaymentRequest voidPaymentRequest);
    Task<ProcessPaymentResult> ProcessRecurringPaymentAsync(ProcessPaymentRequest processPaymentRequest);
    Task<CancelRecurringPaymentResult> CancelRecurringPaymentAsync(CancelRecurringPaymentRequest cancelPaymentRequest);
    Task<bool> CanRePostProcessPaymentAsync(Order order);
    Task<IList<string>> ValidatePaymentFormAsync(IFormCollection form);
    Task<ProcessPaymentRequest> GetPaymentInfoAsync(IFormCollection form);
    Type GetPublicViewComponent();
    Task<string> GetPaymentMethodDescriptionAsync();
    bool SupportCapture { get; }
    bool SupportPartiallyRefund { get; }
    bool SupportRefund { get; }
    bool SupportVoid { get; }
    RecurringPaymentType RecurringPaymentType { get; }
    PaymentMethodType PaymentMethodType { get; }
    bool SkipPaymentInfo { get; }
}

public enum RecurringPaymentType
{
    /// <summary>
    /// Only NotSupported exists here, while nopCommerce also defines Manual and Automatic.
    /// </summary>
    NotSupported = 0
}

public enum PaymentMethodType
{
    /// <summary>
    /// Only Redirection exists here, while nopCommerce also defines Unknown, Standard and Button.
    /// </summary>
    Redirection = 15
}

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

public class PostProcessPaymentRequest
{
    public Order Order { get; set; }
}

public class RefundPaymentRequest
{
    public Order Order { get; set; }
    public decimal AmountToRefund { get; set; }
}

public class CapturePaymentRequest
{
}

public class VoidPaymentRequest
{
}

public class CancelRecurringPaymentRequest
{
}

public abstract class PaymentResultBase
{
    public IList<string> Errors { get; set; } = new List<string>();
    public bool Success => !Errors.Any();
    public void AddError(string error) => Errors.Add(error);
}

/// <summary>
/// nopCommerce's result also carries authorization and capture transaction ids and results, but
/// this stub has none, so a plug-in can't report them.
/// </summary>
public class ProcessPaymentResult : PaymentResultBase
{
    // whether the order may keep the card data (encrypted)
    public bool AllowStoringCreditCardNumber { get; set; }
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class RefundPaymentResult : PaymentResultBase
{
    public PaymentStatus NewPaymentStatus { get; set; } = PaymentStatus.Pending;
}

public class CapturePaymentResult : PaymentResultBase
{
}

public class VoidPaymentResult : PaymentResultBase
{
}

public class CancelRecurringPaymentResult : PaymentResultBase
{
}
