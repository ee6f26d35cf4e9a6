// Stand-in for nopCommerce 4.70: Nop.Services.Discounts.IDiscountService.
using Nop.Core;
using Nop.Core.Domain.Discounts;

namespace Nop.Services.Discounts;

public interface IDiscountService
{
    Task<Discount> GetDiscountByIdAsync(int discountId);

    Task InsertDiscountAsync(Discount discount);

    Task<IPagedList<DiscountUsageHistory>> GetAllDiscountUsageHistoryAsync(int? discountId = null,
        int? customerId = null, int? orderId = null, int pageIndex = 0, int pageSize = int.MaxValue);

    Task InsertDiscountUsageHistoryAsync(DiscountUsageHistory discountUsageHistory);
}
