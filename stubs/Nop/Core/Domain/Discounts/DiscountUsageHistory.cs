// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Discounts.DiscountUsageHistory.
namespace Nop.Core.Domain.Discounts;

public class DiscountUsageHistory : BaseEntity
{
    public int DiscountId { get; set; }
    public int OrderId { get; set; }
    /// <summary>Customer of the order; nopCommerce finds it through the order</summary>
    public int CustomerId { get; set; }
    public DateTime CreatedOnUtc { get; set; }
}
