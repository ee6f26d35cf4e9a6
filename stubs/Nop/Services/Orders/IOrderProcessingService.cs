// Stand-in for nopCommerce 4.70: Nop.Services.Orders.IOrderProcessingService.
using Nop.Core.Domain.Orders;
using Nop.Services.Payments;

namespace Nop.Services.Orders;

public interface IOrderProcessingService
{
    /// <summary>
    /// Places an order from the customer's cart: runs the payment method's ProcessPaymentAsync, stores the order
    /// (total = cart total + the method's additional fee; card data encrypted when the method allows storing it)
    /// with its items, and empties the cart
    /// </summary>
    Task<PlaceOrderResult> PlaceOrderAsync(ProcessPaymentRequest processPaymentRequest);

    /// <summary>Puts the order's items back in the customer's cart</summary>
    Task ReOrderAsync(Order order);

    /// <summary>Sets the order cancelled (and mails the customer when notifyCustomer)</summary>
    Task CancelOrderAsync(Order order, bool notifyCustomer);

    /// <summary>Refunds the order through its payment method; returns the errors, empty on success</summary>
    Task<IList<string>> RefundAsync(Order order);
}
