// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Discounts.Discount.
namespace Nop.Core.Domain.Discounts;

public class Discount : BaseEntity
{
    public string Name { get; set; }
    public string CouponCode { get; set; }
    public bool RequiresCouponCode { get; set; }
    public decimal DiscountAmount { get; set; }
    public bool IsActive { get; set; }
}
