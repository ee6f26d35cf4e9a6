// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Discounts' Discount and DiscountUsageHistory.
namespace Nop.Core.Domain.Discounts;

public class Discount : BaseEntity
{
    public string CouponCode { get; set; }
}

public class DiscountUsageHistory : BaseEntity
{
    public int DiscountId { get; set; }
    public int CustomerId { get; set; }
    public int OrderId { get; set; }
}
