// Stand-in for nopCommerce 4.70: Nop.Services.Discounts.DiscountService, keeping discounts and their usage in memory.
using Nop.Core;
using Nop.Core.Domain.Discounts;

namespace Nop.Services.Discounts;

public class DiscountService : IDiscountService
{
    private readonly List<Discount> _discounts = new();
    private readonly List<DiscountUsageHistory> _history = new();
    private readonly object _lock = new();

    public Task<Discount> GetDiscountByIdAsync(int discountId)
    {
        lock (_lock)
            return Task.FromResult(_discounts.FirstOrDefault(d => d.Id == discountId));
    }

    public Task InsertDiscountAsync(Discount discount)
    {
        ArgumentNullException.ThrowIfNull(discount);
        lock (_lock)
        {
            discount.Id = _discounts.Count == 0 ? 1 : _discounts.Max(d => d.Id) + 1;
            _discounts.Add(discount);
        }
        return Task.CompletedTask;
    }

    public Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? discountId = null,
        int? customerId = null, int? orderId = null, int pageIndex = 0, int pageSize = int.MaxValue)
    {
        List<DiscountUsageHistory> list;
        lock (_lock)
            list = _history
                .Where(h => !discountId.HasValue || h.DiscountId == discountId.Value)
                .Where(h => !customerId.HasValue || h.CustomerId == customerId.Value)
                .Where(h => !orderId.HasValue || h.OrderId == orderId.Value)
                .OrderByDescending(h => h.CreatedOnUtc)
                .ToList();
        return Task.FromResult<IPagedList<DiscountUsageHistory>>(new PagedList<DiscountUsageHistory>(list, pageIndex, pageSize));
    }

    public Task InsertDiscountUsageHistoryAsync(DiscountUsageHistory discountUsageHistory)
    {
        ArgumentNullException.ThrowIfNull(discountUsageHistory);
        lock (_lock)
        {
            discountUsageHistory.Id = _history.Count == 0 ? 1 : _history.Max(h => h.Id) + 1;
            _history.Add(discountUsageHistory);
        }
        return Task.CompletedTask;
    }
}
