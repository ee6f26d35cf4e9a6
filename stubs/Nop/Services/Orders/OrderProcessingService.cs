// Stand-in for nopCommerce 4.70: Nop.Services.Orders' IOrderProcessingService (placing, re-ordering, cancelling and refunding orders) and PlaceOrderResult.
using System.Globalization;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Services.Customers;
using Nop.Services.Catalog;
using Nop.Services.Messages;
using Nop.Services.Payments;
using Nop.Services.Security;

namespace Nop.Services.Orders;

public class PlaceOrderResult
{
    public IList<string> Errors { get; set; } = new List<string>();
    public bool Success => !Errors.Any();
    public void AddError(string error) => Errors.Add(error);
    public Order PlacedOrder { get; set; }
}

public interface IOrderProcessingService
{
    // card data is stored encrypted when the payment method allows it
    Task<PlaceOrderResult> PlaceOrderAsync(ProcessPaymentRequest processPaymentRequest);
    Task ReOrderAsync(Order order);
    Task CancelOrderAsync(Order order, bool notifyCustomer);
    Task<IList<string>> RefundAsync(Order order);
}

public class OrderProcessingService(IOrderService orderService, IShoppingCartService shoppingCartService,
    IOrderTotalCalculationService orderTotalCalculationService, IPaymentPluginManager paymentPluginManager,
    IPaymentService paymentService, IEncryptionService encryptionService, ICustomerService customerService,
    IProductService productService, IWorkflowMessageService workflowMessageService,
    IWorkContext workContext) : IOrderProcessingService
{
    private Task AddNoteAsync(Order order, string note) =>
        orderService.InsertOrderNoteAsync(new OrderNote { OrderId = order.Id, Note = note, CreatedOnUtc = DateTime.UtcNow });

    private static PlaceOrderResult Failed(PlaceOrderResult result, params string[] errors)
    {
        foreach (var error in errors)
            result.AddError(error);
        return result;
    }

    /// <summary>
    /// nopCommerce catches an exception thrown while placing an order and returns it as an error in
    /// the result, but here it reaches the caller.
    /// </summary>
    public async Task<PlaceOrderResult> PlaceOrderAsync(ProcessPaymentRequest processPaymentRequest)
    {
        ArgumentNullException.ThrowIfNull(processPaymentRequest);
        var result = new PlaceOrderResult();
        await paymentService.GenerateOrderGuidAsync(processPaymentRequest);

        var customer = await customerService.GetCustomerByIdAsync(processPaymentRequest.CustomerId);
        if (customer == null)
            return Failed(result, "Customer is not set");
        var cart = await shoppingCartService.GetShoppingCartAsync(customer, ShoppingCartType.ShoppingCart, processPaymentRequest.StoreId);
        if (!cart.Any())
            return Failed(result, "Cart is empty");
        var paymentMethod = await paymentPluginManager.LoadPluginBySystemNameAsync(processPaymentRequest.PaymentMethodSystemName);
        if (paymentMethod == null)
            return Failed(result, "Payment method couldn't be loaded");

        var (cartTotal, _, _, _, _, _) = await orderTotalCalculationService.GetShoppingCartTotalAsync(cart);
        var subTotal = cartTotal ?? decimal.Zero;
        var fee = await paymentMethod.GetAdditionalHandlingFeeAsync(cart);
        processPaymentRequest.OrderTotal = subTotal + fee;

        // The payment method is called even for a zero total, which nopCommerce marks as paid
        // without calling it, and unlike nopCommerce no order mails are sent after placing.
        var paymentResult = await paymentMethod.ProcessPaymentAsync(processPaymentRequest);
        if (paymentResult == null || !paymentResult.Success)
            return Failed(result, (paymentResult?.Errors ?? new List<string> { "Payment failed" }).Select(error => $"Payment error: {error}").ToArray());

        string Card(string value) =>
            paymentResult.AllowStoringCreditCardNumber ? encryptionService.EncryptText(value ?? string.Empty) : string.Empty;
        var currency = await workContext.GetWorkingCurrencyAsync();
        var order = new Order
        {
            OrderGuid = processPaymentRequest.OrderGuid,
            StoreId = processPaymentRequest.StoreId,
            CustomerId = customer.Id,
            OrderStatus = OrderStatus.Pending,
            PaymentStatus = paymentResult.NewPaymentStatus,
            PaymentMethodSystemName = processPaymentRequest.PaymentMethodSystemName,
            CustomerCurrencyCode = currency.CurrencyCode,
            OrderSubtotalInclTax = subTotal,
            PaymentMethodAdditionalFeeInclTax = fee,
            OrderTotal = processPaymentRequest.OrderTotal,
            CardNumber = Card(processPaymentRequest.CreditCardNumber),
            CardCvv2 = Card(processPaymentRequest.CreditCardCvv2),
            CardExpirationMonth = Card(processPaymentRequest.CreditCardExpireMonth.ToString(CultureInfo.InvariantCulture)),
            CardExpirationYear = Card(processPaymentRequest.CreditCardExpireYear.ToString(CultureInfo.InvariantCulture)),
            PaidDateUtc = paymentResult.NewPaymentStatus == PaymentStatus.Paid ? DateTime.UtcNow : null,
            CreatedOnUtc = DateTime.UtcNow
        };
        await orderService.InsertOrderAsync(order);
        order.CustomOrderNumber = order.Id.ToString(CultureInfo.InvariantCulture);
        await orderService.UpdateOrderAsync(order);
        foreach (var item in cart)
            await orderService.InsertOrderItemAsync(new OrderItem { OrderId = order.Id, ProductId = item.ProductId, Quantity = item.Quantity });

        await shoppingCartService.ClearShoppingCartAsync(customer, processPaymentRequest.StoreId);
        await AddNoteAsync(order, "Order placed");
        result.PlacedOrder = order;
        return result;
    }

    public async Task ReOrderAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        var customer = await customerService.GetCustomerByIdAsync(order.CustomerId);
        foreach (var item in await orderService.GetOrderItemsAsync(order.Id))
            await shoppingCartService.AddToCartAsync(customer, await productService.GetProductByIdAsync(item.ProductId),
                ShoppingCartType.ShoppingCart, order.StoreId, item.Quantity);
    }

    public async Task CancelOrderAsync(Order order, bool notifyCustomer)
    {
        ArgumentNullException.ThrowIfNull(order);
        // An already cancelled order is left alone here, where nopCommerce throws, and nopCommerce
        // also restores stock and reward points, which this stub doesn't.
        if (order.OrderStatus == OrderStatus.Cancelled)
            return;
        order.OrderStatus = OrderStatus.Cancelled;
        await orderService.UpdateOrderAsync(order);
        await AddNoteAsync(order, "Order has been cancelled");
        if (notifyCustomer)
            await workflowMessageService.SendOrderCancelledCustomerNotificationAsync(order, (await workContext.GetWorkingLanguageAsync()).Id);
    }

    public async Task<IList<string>> RefundAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        var paymentMethod = await paymentPluginManager.LoadPluginBySystemNameAsync(order.PaymentMethodSystemName);
        // Unlike nopCommerce, the payment status isn't checked, so a pending or already refunded
        // order can be refunded for its full total again.
        if (paymentMethod == null || !paymentMethod.SupportRefund)
            return new List<string> { "Cannot do refund for order." };

        var request = new RefundPaymentRequest { Order = order, AmountToRefund = order.OrderTotal };
        RefundPaymentResult refundResult;
        try
        {
            refundResult = await paymentMethod.RefundAsync(request);
        }
        catch (Exception exception)
        {
            refundResult = new RefundPaymentResult();
            refundResult.AddError(exception.Message);
        }

        if (!refundResult.Success)
        {
            await AddNoteAsync(order, $"Unable to refund order. {string.Join(" ", refundResult.Errors)}");
            return refundResult.Errors;
        }

        order.RefundedAmount += request.AmountToRefund;
        order.PaymentStatus = refundResult.NewPaymentStatus;
        await orderService.UpdateOrderAsync(order);
        await AddNoteAsync(order, $"Order has been refunded. Amount = {request.AmountToRefund.ToString("0.00", CultureInfo.InvariantCulture)}");
        return new List<string>();
    }
}
