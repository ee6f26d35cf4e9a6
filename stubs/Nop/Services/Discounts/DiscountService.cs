// Stand-in for nopCommerce 4.70: Nop.Services.Discounts' IDiscountService, keeping discounts and their usage in memory.
using Nop.Core;
using Nop.Core.Domain.Discounts;

namespace Nop.Services.Discounts;

public interface IDiscountService
{
    Task<Discount> GetDiscountByIdAsync(int discountId);
    Task InsertDiscountAsync(Discount discount);
    Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? customerId = null);
    Task InsertDiscountUsageHistoryAsync(DiscountUsageHistory discountUsageHistory);
}

public class DiscountService : IDiscountService
{
    private readonly List<Discount> _discounts = new();
    private readonly List<DiscountUsageHistory> _history = new();
    private readonly object _lock = new();

    private Task InsertAsync<T>(List<T> list, T entity) where T : BaseEntity
    {
        ArgumentNullException.ThrowIfNull(entity);
        lock (_lock)
        {
            entity.Id = list.Count == 0 ? 1 : list.Max(e => e.Id) + 1;
            list.Add(entity);
        }
        return Task.CompletedTask;
    }

    public Task<Discount> GetDiscountByIdAsync(int discountId)
    {
        lock (_lock)
            return Task.FromResult(_discounts.FirstOrDefault(d => d.Id == discountId));
    }

    public Task InsertDiscountAsync(Discount discount) => InsertAsync(_discounts, discount);

    public Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? customerId = null)
    {
        lock (_lock)
            return Task.FromResult<IPagedList<DiscountUsageHistory>>(new PagedList<DiscountUsageHistory>(
                _history.Where(h => !customerId.HasValue || h.CustomerId == customerId.Value).ToList(), 0, int.MaxValue));
    }

    public Task InsertDiscountUsageHistoryAsync(DiscountUsageHistory discountUsageHistory) => InsertAsync(_history, discountUsageHistory);
}
