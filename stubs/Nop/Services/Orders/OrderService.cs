// Stand-in for nopCommerce 4.70: Nop.Services.Orders' IOrderService, keeping orders, their items and notes in memory.
using Nop.Core;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public interface IOrderService
{
    Task<Order> GetOrderByIdAsync(int orderId);
    Task<Order> GetOrderByGuidAsync(Guid orderGuid);
    Task<Order> GetOrderByCustomOrderNumberAsync(string customOrderNumber);
    Task<IPagedList<Order>> SearchOrdersAsync();
    Task InsertOrderAsync(Order order);
    Task UpdateOrderAsync(Order order);
    Task<IList<OrderItem>> GetOrderItemsAsync(int orderId);
    Task InsertOrderItemAsync(OrderItem orderItem);
    Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId);
    Task InsertOrderNoteAsync(OrderNote orderNote);
}

public class OrderService : IOrderService
{
    /// <summary>
    /// These lists are held in memory for the life of the process, in place of nopCommerce's
    /// database tables.
    /// </summary>
    private readonly List<Order> _orders = new();
    private readonly List<OrderItem> _orderItems = new();
    private readonly List<OrderNote> _orderNotes = new();
    private readonly object _lock = new();

    private Task InsertAsync<T>(List<T> list, T entity) where T : BaseEntity => InMemoryList.InsertAsync(list, entity, _lock);

    private Task<IList<T>> ListAsync<T>(IEnumerable<T> query)
    {
        lock (_lock)
            return Task.FromResult<IList<T>>(query.ToList());
    }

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

    /// <summary>
    /// nopCommerce's search takes filter and paging arguments, but here there are none, and all
    /// orders that aren't deleted come back on one page, newest first.
    /// </summary>
    public async Task<IPagedList<Order>> SearchOrdersAsync() => new PagedList<Order>(await ListAsync(_orders
        .Where(o => !o.Deleted).OrderByDescending(o => o.CreatedOnUtc).ThenByDescending(o => o.Id)), 0, int.MaxValue);

    public Task InsertOrderAsync(Order order) => InsertAsync(_orders, order);

    public Task UpdateOrderAsync(Order order) => InMemoryList.UpdateAsync(_orders, order, _lock);

    public Task<IList<OrderItem>> GetOrderItemsAsync(int orderId) => ListAsync(_orderItems.Where(i => i.OrderId == orderId));

    public Task InsertOrderItemAsync(OrderItem orderItem) => InsertAsync(_orderItems, orderItem);

    public Task<IList<OrderNote>> GetOrderNotesByOrderIdAsync(int orderId) =>
        ListAsync(_orderNotes.Where(n => n.OrderId == orderId).OrderBy(n => n.CreatedOnUtc));

    public Task InsertOrderNoteAsync(OrderNote orderNote) => InsertAsync(_orderNotes, orderNote);
}
