// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Orders' Order, OrderItem, OrderNote, ShoppingCartItem and their enums.
using Nop.Core.Domain.Payments;

namespace Nop.Core.Domain.Orders;

public class Order : BaseEntity
{
    public Guid OrderGuid { get; set; }
    public string CustomOrderNumber { get; set; }
    public int StoreId { get; set; }
    public int CustomerId { get; set; }
    public OrderStatus OrderStatus { get; set; }
    public PaymentStatus PaymentStatus { get; set; }
    public string PaymentMethodSystemName { get; set; }
    public string CustomerCurrencyCode { get; set; }
    public decimal OrderSubtotalInclTax { get; set; }
    public decimal PaymentMethodAdditionalFeeInclTax { get; set; }
    public decimal OrderTotal { get; set; }
    public decimal RefundedAmount { get; set; }
    public string CardNumber { get; set; }
    public string CardCvv2 { get; set; }
    public string CardExpirationMonth { get; set; }
    public string CardExpirationYear { get; set; }
    public string AuthorizationTransactionId { get; set; }
    public string AuthorizationTransactionCode { get; set; }
    public string AuthorizationTransactionResult { get; set; }
    public string CaptureTransactionId { get; set; }
    public string CustomValuesXml { get; set; }
    public DateTime? PaidDateUtc { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public bool Deleted { get; set; }
}

public class OrderItem : BaseEntity
{
    public int OrderId { get; set; }
    public int ProductId { get; set; }
    public int Quantity { get; set; }
}

public class OrderNote : BaseEntity
{
    public int OrderId { get; set; }
    public string Note { get; set; }
    public bool DisplayToCustomer { get; set; }
    public DateTime CreatedOnUtc { get; set; }
}

public class ShoppingCartItem : BaseEntity
{
    public int StoreId { get; set; }
    public ShoppingCartType ShoppingCartType { get; set; }
    public int CustomerId { get; set; }
    public int ProductId { get; set; }
    public int Quantity { get; set; }
}

/// <summary>
/// nopCommerce also has Wishlist = 2, missing here.
/// </summary>
public enum ShoppingCartType
{
    ShoppingCart = 1
}

/// <summary>
/// nopCommerce also has Complete = 30, missing here.
/// </summary>
public enum OrderStatus
{
    Pending = 10,
    Processing = 20,
    Cancelled = 40
}
