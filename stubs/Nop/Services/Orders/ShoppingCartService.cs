// Stand-in for nopCommerce 4.70: Nop.Services.Orders' IShoppingCartService, keeping the carts in memory, and IOrderTotalCalculationService (no tax, shipping or discounts).
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Discounts;
using Nop.Core.Domain.Orders;
using Nop.Services.Catalog;

namespace Nop.Services.Orders;

public interface IShoppingCartService
{
    Task<IList<ShoppingCartItem>> GetShoppingCartAsync(Customer customer, ShoppingCartType? shoppingCartType = null, int storeId = 0);
    Task<IList<string>> AddToCartAsync(Customer customer, Product product, ShoppingCartType shoppingCartType, int storeId, int quantity = 1);
    Task ClearShoppingCartAsync(Customer customer, int storeId);
}

public class AppliedGiftCard
{
}

public interface IOrderTotalCalculationService
{
    Task<(decimal? shoppingCartTotal, decimal discountAmount, List<Discount> appliedDiscounts, List<AppliedGiftCard> appliedGiftCards, int redeemedRewardPoints, decimal redeemedRewardPointsAmount)> GetShoppingCartTotalAsync(IList<ShoppingCartItem> cart);
    Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage);
}

public class ShoppingCartService : IShoppingCartService
{
    private readonly List<ShoppingCartItem> _items = new();
    private int _nextId = 1;

    public Task<IList<ShoppingCartItem>> GetShoppingCartAsync(Customer customer, ShoppingCartType? shoppingCartType = null, int storeId = 0)
    {
        ArgumentNullException.ThrowIfNull(customer);
        lock (_items)
            return Task.FromResult<IList<ShoppingCartItem>>(_items
                .Where(i => i.CustomerId == customer.Id && (shoppingCartType == null || i.ShoppingCartType == shoppingCartType)
                    && (storeId == 0 || i.StoreId == storeId))
                .ToList());
    }

    public Task<IList<string>> AddToCartAsync(Customer customer, Product product, ShoppingCartType shoppingCartType, int storeId, int quantity = 1)
    {
        ArgumentNullException.ThrowIfNull(customer);
        var warnings = new List<string>();
        // Only a missing product or a non-positive quantity gives warnings, while nopCommerce also
        // checks stock, publishing, quantity limits and more.
        if (product == null)
            warnings.Add("Product is not available.");
        if (quantity <= 0)
            warnings.Add("Quantity should be positive.");
        if (warnings.Any())
            return Task.FromResult<IList<string>>(warnings);

        lock (_items)
        {
            // Lines merge by product, cart type and store only, while nopCommerce also compares
            // attributes and rental dates.
            var item = _items.FirstOrDefault(i => i.CustomerId == customer.Id && i.ProductId == product.Id
                && i.ShoppingCartType == shoppingCartType && i.StoreId == storeId);
            if (item != null)
                item.Quantity += quantity;
            else
                _items.Add(new ShoppingCartItem
                {
                    Id = _nextId++,
                    CustomerId = customer.Id,
                    ProductId = product.Id,
                    ShoppingCartType = shoppingCartType,
                    StoreId = storeId,
                    Quantity = quantity
                });
        }
        return Task.FromResult<IList<string>>(warnings);
    }

    public Task ClearShoppingCartAsync(Customer customer, int storeId)
    {
        ArgumentNullException.ThrowIfNull(customer);
        lock (_items)
            _items.RemoveAll(i => i.CustomerId == customer.Id && i.ShoppingCartType == ShoppingCartType.ShoppingCart
                && (storeId == 0 || i.StoreId == storeId));
        return Task.CompletedTask;
    }
}

public class OrderTotalCalculationService(IProductService productService) : IOrderTotalCalculationService
{
    private async Task<decimal> GetSubTotalAsync(IList<ShoppingCartItem> cart)
    {
        ArgumentNullException.ThrowIfNull(cart);
        var subTotal = decimal.Zero;
        foreach (var item in cart)
            subTotal += ((await productService.GetProductByIdAsync(item.ProductId))?.Price ?? decimal.Zero) * item.Quantity;
        return subTotal;
    }

    /// <summary>
    /// nopCommerce adds the chosen payment method's fee to this total, but here it is left out, so
    /// PlaceOrderAsync adds the fee itself.
    /// </summary>
    public async Task<(decimal? shoppingCartTotal, decimal discountAmount, List<Discount> appliedDiscounts, List<AppliedGiftCard> appliedGiftCards, int redeemedRewardPoints, decimal redeemedRewardPointsAmount)> GetShoppingCartTotalAsync(IList<ShoppingCartItem> cart) =>
        (await GetSubTotalAsync(cart), decimal.Zero, new List<Discount>(), new List<AppliedGiftCard>(), 0, decimal.Zero);

    public async Task<decimal> CalculatePaymentAdditionalFeeAsync(IList<ShoppingCartItem> cart, decimal fee, bool usePercentage) =>
        !usePercentage || fee <= decimal.Zero ? fee : await GetSubTotalAsync(cart) * fee / 100m;
}
