// Stand-in for nopCommerce 4.70: Nop.Services.Orders.AppliedGiftCard (a gift card used for a cart total).
namespace Nop.Services.Orders;

public class AppliedGiftCard
{
    public int GiftCardId { get; set; }
    public decimal AmountCanBeUsed { get; set; }
}
