// Stand-in for nopCommerce 4.70: Nop.Services.Orders.OrderProcessingService (placing, re-ordering, cancelling and refunding orders).
using System.Globalization;
using System.Xml.Linq;
using Nop.Core;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Services.Catalog;
using Nop.Services.Customers;
using Nop.Services.Messages;
using Nop.Services.Payments;
using Nop.Services.Security;

namespace Nop.Services.Orders;

public class OrderProcessingService : IOrderProcessingService
{
    private readonly IOrderService _orderService;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IOrderTotalCalculationService _orderTotalCalculationService;
    private readonly IPaymentPluginManager _paymentPluginManager;
    private readonly IPaymentService _paymentService;
    private readonly IEncryptionService _encryptionService;
    private readonly ICustomerService _customerService;
    private readonly IProductService _productService;
    private readonly IWorkflowMessageService _workflowMessageService;
    private readonly IWorkContext _workContext;
    private readonly IStoreContext _storeContext;

    public OrderProcessingService(IOrderService orderService, IShoppingCartService shoppingCartService,
        IOrderTotalCalculationService orderTotalCalculationService, IPaymentPluginManager paymentPluginManager,
        IPaymentService paymentService, IEncryptionService encryptionService, ICustomerService customerService,
        IProductService productService, IWorkflowMessageService workflowMessageService,
        IWorkContext workContext, IStoreContext storeContext)
    {
        _orderService = orderService;
        _shoppingCartService = shoppingCartService;
        _orderTotalCalculationService = orderTotalCalculationService;
        _paymentPluginManager = paymentPluginManager;
        _paymentService = paymentService;
        _encryptionService = encryptionService;
        _customerService = customerService;
        _productService = productService;
        _workflowMessageService = workflowMessageService;
        _workContext = workContext;
        _storeContext = storeContext;
    }

    private static string SerializeCustomValues(Dictionary<string, object> customValues)
    {
        if (customValues == null || customValues.Count == 0)
            return null;
        return new XElement("DictionarySerializer", customValues.Select(pair =>
            new XElement("item", new XElement("key", pair.Key), new XElement("value", Convert.ToString(pair.Value, CultureInfo.InvariantCulture))))).ToString();
    }

    private Task AddNoteAsync(Order order, string note) => _orderService.InsertOrderNoteAsync(new OrderNote
    {
        OrderId = order.Id,
        Note = note,
        DisplayToCustomer = false,
        CreatedOnUtc = DateTime.UtcNow
    });

    public async Task<PlaceOrderResult> PlaceOrderAsync(ProcessPaymentRequest processPaymentRequest)
    {
        ArgumentNullException.ThrowIfNull(processPaymentRequest);
        var result = new PlaceOrderResult();

        if (processPaymentRequest.CustomerId == 0)
            processPaymentRequest.CustomerId = (await _workContext.GetCurrentCustomerAsync()).Id;
        if (processPaymentRequest.StoreId == 0)
            processPaymentRequest.StoreId = (await _storeContext.GetCurrentStoreAsync()).Id;
        await _paymentService.GenerateOrderGuidAsync(processPaymentRequest);

        var customer = await _customerService.GetCustomerByIdAsync(processPaymentRequest.CustomerId);
        if (customer == null)
        {
            result.AddError("Customer is not set");
            return result;
        }

        var cart = await _shoppingCartService.GetShoppingCartAsync(customer, ShoppingCartType.ShoppingCart, processPaymentRequest.StoreId);
        if (!cart.Any())
        {
            result.AddError("Cart is empty");
            return result;
        }

        var paymentMethod = await _paymentPluginManager.LoadPluginBySystemNameAsync(processPaymentRequest.PaymentMethodSystemName);
        if (paymentMethod == null)
        {
            result.AddError("Payment method couldn't be loaded");
            return result;
        }

        var subTotal = await _orderTotalCalculationService.GetShoppingCartSubTotalAsync(cart);
        var (cartTotal, _, _, _, _, _) = await _orderTotalCalculationService.GetShoppingCartTotalAsync(cart);
        var fee = await paymentMethod.GetAdditionalHandlingFeeAsync(cart);
        var orderTotal = (cartTotal ?? decimal.Zero) + fee;
        processPaymentRequest.OrderTotal = orderTotal;

        var paymentResult = await paymentMethod.ProcessPaymentAsync(processPaymentRequest);
        if (paymentResult == null || !paymentResult.Success)
        {
            foreach (var error in paymentResult?.Errors ?? new List<string> { "Payment failed" })
                result.AddError($"Payment error: {error}");
            return result;
        }

        var storeCard = paymentResult.AllowStoringCreditCardNumber;
        string Card(string value) => storeCard ? _encryptionService.EncryptText(value ?? string.Empty) : string.Empty;
        var currency = await _workContext.GetWorkingCurrencyAsync();

        var order = new Order
        {
            OrderGuid = processPaymentRequest.OrderGuid,
            StoreId = processPaymentRequest.StoreId,
            CustomerId = customer.Id,
            OrderStatus = OrderStatus.Pending,
            PaymentStatus = paymentResult.NewPaymentStatus,
            PaymentMethodSystemName = processPaymentRequest.PaymentMethodSystemName,
            CustomerCurrencyCode = currency.CurrencyCode,
            CurrencyRate = currency.Rate,
            OrderSubtotalInclTax = subTotal,
            PaymentMethodAdditionalFeeInclTax = fee,
            OrderTotal = orderTotal,
            CardType = Card(processPaymentRequest.CreditCardType),
            CardName = Card(processPaymentRequest.CreditCardName),
            CardNumber = Card(processPaymentRequest.CreditCardNumber),
            MaskedCreditCardNumber = _encryptionService.EncryptText(_paymentService.GetMaskedCreditCardNumber(processPaymentRequest.CreditCardNumber)),
            CardCvv2 = Card(processPaymentRequest.CreditCardCvv2),
            CardExpirationMonth = Card(processPaymentRequest.CreditCardExpireMonth.ToString(CultureInfo.InvariantCulture)),
            CardExpirationYear = Card(processPaymentRequest.CreditCardExpireYear.ToString(CultureInfo.InvariantCulture)),
            AuthorizationTransactionId = paymentResult.AuthorizationTransactionId,
            AuthorizationTransactionCode = paymentResult.AuthorizationTransactionCode,
            AuthorizationTransactionResult = paymentResult.AuthorizationTransactionResult,
            CaptureTransactionId = paymentResult.CaptureTransactionId,
            CustomValuesXml = SerializeCustomValues(processPaymentRequest.CustomValues),
            PaidDateUtc = paymentResult.NewPaymentStatus == PaymentStatus.Paid ? DateTime.UtcNow : null,
            CreatedOnUtc = DateTime.UtcNow
        };
        await _orderService.InsertOrderAsync(order);
        order.CustomOrderNumber = order.Id.ToString(CultureInfo.InvariantCulture);
        await _orderService.UpdateOrderAsync(order);

        foreach (var item in cart)
        {
            var product = await _productService.GetProductByIdAsync(item.ProductId);
            var unitPrice = product?.Price ?? decimal.Zero;
            await _orderService.InsertOrderItemAsync(new OrderItem
            {
                OrderItemGuid = Guid.NewGuid(),
                OrderId = order.Id,
                ProductId = item.ProductId,
                Quantity = item.Quantity,
                UnitPriceInclTax = unitPrice,
                PriceInclTax = unitPrice * item.Quantity
            });
        }

        await _shoppingCartService.ClearShoppingCartAsync(customer, processPaymentRequest.StoreId);
        await AddNoteAsync(order, "Order placed");

        result.PlacedOrder = order;
        return result;
    }

    public async Task ReOrderAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        var customer = await _customerService.GetCustomerByIdAsync(order.CustomerId);
        foreach (var item in await _orderService.GetOrderItemsAsync(order.Id))
        {
            var product = await _productService.GetProductByIdAsync(item.ProductId);
            await _shoppingCartService.AddToCartAsync(customer, product, ShoppingCartType.ShoppingCart, order.StoreId, item.Quantity);
        }
    }

    public async Task CancelOrderAsync(Order order, bool notifyCustomer)
    {
        ArgumentNullException.ThrowIfNull(order);
        if (order.OrderStatus == OrderStatus.Cancelled)
            return;
        order.OrderStatus = OrderStatus.Cancelled;
        await _orderService.UpdateOrderAsync(order);
        await AddNoteAsync(order, "Order has been cancelled");
        if (notifyCustomer)
            await _workflowMessageService.SendOrderCancelledCustomerNotificationAsync(order, (await _workContext.GetWorkingLanguageAsync()).Id);
    }

    public async Task<IList<string>> RefundAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        var paymentMethod = await _paymentPluginManager.LoadPluginBySystemNameAsync(order.PaymentMethodSystemName);
        if (paymentMethod == null || !paymentMethod.SupportRefund)
            return new List<string> { "Cannot do refund for order." };

        var request = new RefundPaymentRequest { Order = order, AmountToRefund = order.OrderTotal, IsPartialRefund = false };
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
        await _orderService.UpdateOrderAsync(order);
        await AddNoteAsync(order, $"Order has been refunded. Amount = {request.AmountToRefund.ToString("0.00", CultureInfo.InvariantCulture)}");
        return new List<string>();
    }
}
