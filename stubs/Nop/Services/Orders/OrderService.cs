// Stand-in for nopCommerce 4.70: Nop.Services.Orders.OrderService, keeping orders, their items and notes in memory.
using Nop.Core;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public class OrderService : IOrderService
{
    private readonly List<Order> _orders = new();
    private readonly List<OrderItem> _orderItems = new();
    private readonly List<OrderNote> _orderNotes = new();
    private readonly object _lock = new();

    private static int NextId<T>(List<T> list) where T : BaseEntity => list.Count == 0 ? 1 : list.Max(e => e.Id) + 1;

    private Task<Order> FindAsync(Func<Order, bool> predicate)
    {
        lock (_lock)
            return Task.FromResult(_orders.FirstOrDefault(o => !o.Deleted && predicate(o)));
    }

    public Task<Order> GetOrderByIdAsync(int orderId) => FindAsync(o => o.Id == orderId);

    public Task<Order> GetOrderByGuidAsync(Guid orderGuid) =>
        orderGuid == Guid.Empty ? Task.FromResult<Order>(null) : FindAsync(o => o.OrderGuid == orderGuid);

    public Task<Order> GetOrderByCustomOrderNumberAsync(string customOrderNumber) =>
        string.IsNullOrEmpty(customOrderNumber) ? Task.FromResult<Order>(null) : FindAsync(o => o.CustomOrderNumber == customOrderNumber);

    public Task<IPagedList<Order>> SearchOrdersAsync(int storeId = 0, int customerId = 0, int pageIndex = 0, int pageSize = int.MaxValue)
    {
        List<Order> list;
        lock (_lock)
            list = _orders
                .Where(o => !o.Deleted)
                .Where(o => storeId == 0 || o.StoreId == storeId)
                .Where(o => customerId == 0 || o.CustomerId == customerId)
                .OrderByDescending(o => o.CreatedOnUtc)
                .ThenByDescending(o => o.Id)
                .ToList();
        return Task.FromResult<IPagedList<Order>>(new PagedList<Order>(list, pageIndex, pageSize));
    }

    public Task InsertOrderAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        lock (_lock)
        {
            order.Id = NextId(_orders);
            _orders.Add(order);
        }
        return Task.CompletedTask;
    }

    public Task UpdateOrderAsync(Order order)
    {
        ArgumentNullException.ThrowIfNull(order);
        lock (_lock)
        {
            var index = _orders.FindIndex(o => o.Id == order.Id);
            if (index >= 0)
                _orders[index] = order;
        }
        return Task.CompletedTask;
    }

    public Task<IList<OrderItem>> GetOrderItemsAsync(int orderId)
    {
        lock (_lock)
            return Task.FromResult<IList<OrderItem>>(_orderItems.Where(i => i.OrderId == orderId).ToList());
    }

    public Task InsertOrderItemAsync(OrderItem orderItem)
    {
        ArgumentNullException.ThrowIfNull(orderItem);
        lock (_lock)
        {
            orderItem.Id = NextId(_orderItems);
            _orderItems.Add(orderItem);
        }
        return Task.CompletedTask;
    }

    public Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId, bool? displayToCustomer = null)
    {
        lock (_lock)
            return Task.FromResult<IList<OrderNote>>(_orderNotes
                .Where(n => n.OrderId == orderId)
                .Where(n => !displayToCustomer.HasValue || n.DisplayToCustomer == displayToCustomer.Value)
                .OrderBy(n => n.CreatedOnUtc)
                .ToList());
    }

    public Task InsertOrderNoteAsync(OrderNote orderNote)
    {
        ArgumentNullException.ThrowIfNull(orderNote);
        lock (_lock)
        {
            orderNote.Id = NextId(_orderNotes);
            _orderNotes.Add(orderNote);
        }
        return Task.CompletedTask;
    }
}
