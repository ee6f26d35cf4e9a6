// Stand-in for nopCommerce 4.70: Nop.Services.Orders.OrderTotalCalculationService (no tax, shipping or discounts).
using Nop.Core.Domain.Discounts;
using Nop.Core.Domain.Orders;
using Nop.Services.Catalog;

namespace Nop.Services.Orders;

public class OrderTotalCalculationService : IOrderTotalCalculationService
{
    private readonly IProductService _productService;

    public OrderTotalCalculationService(IProductService productService)
    {
        _productService = productService;
    }

    public async Task<decimal> GetShoppingCartSubTotalAsync(IList<ShoppingCartItem> cart)
    {
        ArgumentNullException.ThrowIfNull(cart);
        var subTotal = decimal.Zero;
        foreach (var item in cart)
        {
            var product = await _productService.GetProductByIdAsync(item.ProductId);
            if (product != null)
                subTotal += product.Price * item.Quantity;
        }
        return subTotal;
    }

    public async Task<(decimal? shoppingCartTotal, decimal discountAmount, List<Discount> appliedDiscounts, List<AppliedGiftCard> appliedGiftCards, int redeemedRewardPoints, decimal redeemedRewardPointsAmount)> GetShoppingCartTotalAsync(IList<ShoppingCartItem> cart)
    {
        var total = await GetShoppingCartSubTotalAsync(cart);
        return (total, decimal.Zero, new List<Discount>(), new List<AppliedGiftCard>(), 0, decimal.Zero);
    }

    public async Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage)
    {
        if (!usePercentage || fee <= decimal.Zero)
            return fee;
        return await GetShoppingCartSubTotalAsync(cart) * fee / 100m;
    }
}
