// Stand-in for nopCommerce 4.70: Nop.Services.Orders.IOrderTotalCalculationService.
using Nop.Core.Domain.Discounts;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public interface IOrderTotalCalculationService
{
    /// <summary>Sum of the items' product prices times their quantities</summary>
    Task<decimal> GetShoppingCartSubTotalAsync(IList<ShoppingCartItem> cart);

    /// <summary>The cart total (item prices times quantities) with no discounts, gift cards or reward points</summary>
    Task<(decimal? shoppingCartTotal, decimal discountAmount, List<Discount> appliedDiscounts, List<AppliedGiftCard> appliedGiftCards, int redeemedRewardPoints, decimal redeemedRewardPointsAmount)> GetShoppingCartTotalAsync(IList<ShoppingCartItem> cart);

    /// <summary>A payment method's fee: the fixed fee, or that percentage of the cart subtotal</summary>
    Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage);
}
