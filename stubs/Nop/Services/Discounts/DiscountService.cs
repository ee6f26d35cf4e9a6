// Stand-in for nopCommerce 4.70: Nop.Services.Discounts' IDiscountService, discounts and their usage in memory (none are made here).
using Nop.Core;
using Nop.Core.Domain.Discounts;

namespace Nop.Services.Discounts;

public interface IDiscountService
{
    Task<Discount> GetDiscountByIdAsync(int discountId);
    Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? customerId = null, int? orderId = null);
}

public class DiscountService : IDiscountService
{
    /// <summary>
    /// Nothing adds to these lists, so every lookup here comes back empty, while nopCommerce reads
    /// its discount tables.
    /// </summary>
    private readonly List<Discount> _discounts = new();
    private readonly List<DiscountUsageHistory> _history = new();
    private readonly object _lock = new();

    public Task<Discount> GetDiscountByIdAsync(int discountId)
    {
        lock (_lock)
            return Task.FromResult(_discounts.FirstOrDefault(d => d.Id == discountId));
    }

    public Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? customerId = null, int? orderId = null)
    {
        lock (_lock)
            return Task.FromResult<IPagedList<DiscountUsageHistory>>(new PagedList<DiscountUsageHistory>(
                _history.Where(h => (!customerId.HasValue || h.CustomerId == customerId.Value) && (!orderId.HasValue || h.OrderId == orderId.Value)).ToList(), 0, int.MaxValue));
    }
}
