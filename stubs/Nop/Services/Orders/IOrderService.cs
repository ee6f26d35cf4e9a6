// Stand-in for nopCommerce 4.70: Nop.Services.Orders.IOrderService.
using Nop.Core;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public interface IOrderService
{
    Task<Order> GetOrderByIdAsync(int orderId);

    Task<Order> GetOrderByGuidAsync(Guid orderGuid);

    Task<Order> GetOrderByCustomOrderNumberAsync(string customOrderNumber);

    /// <summary>Orders, newest first, optionally of one store and/or customer</summary>
    Task<IPagedList<Order>> SearchOrdersAsync(int storeId = 0, int customerId = 0, int pageIndex = 0, int pageSize = int.MaxValue);

    /// <summary>Stores a new order and gives it an id</summary>
    Task InsertOrderAsync(Order order);

    Task UpdateOrderAsync(Order order);

    Task<IList<OrderItem>> GetOrderItemsAsync(int orderId);

    Task InsertOrderItemAsync(OrderItem orderItem);

    Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId, bool? displayToCustomer = null);

    Task InsertOrderNoteAsync(OrderNote orderNote);
}
