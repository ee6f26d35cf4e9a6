// Stand-in for nopCommerce 4.70: Nop.Services.Orders.ShoppingCartService, keeping the carts in memory.
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public class ShoppingCartService : IShoppingCartService
{
    private readonly List<ShoppingCartItem> _items = new();
    private readonly object _lock = new();
    private int _nextId = 1;

    public Task<IList<ShoppingCartItem>> GetShoppingCartAsync(Customer customer, ShoppingCartType? shoppingCartType = null, int storeId = 0)
    {
        ArgumentNullException.ThrowIfNull(customer);
        lock (_lock)
            return Task.FromResult<IList<ShoppingCartItem>>(_items
                .Where(i => i.CustomerId == customer.Id)
                .Where(i => !shoppingCartType.HasValue || i.ShoppingCartType == shoppingCartType.Value)
                .Where(i => storeId == 0 || i.StoreId == storeId)
                .ToList());
    }

    public Task<IList<string>> AddToCartAsync(Customer customer, Product product, ShoppingCartType shoppingCartType, int storeId, int quantity = 1)
    {
        ArgumentNullException.ThrowIfNull(customer);
        var warnings = new List<string>();
        if (product == null || product.Deleted || !product.Published)
            warnings.Add("Product is not available.");
        if (quantity <= 0)
            warnings.Add("Quantity should be positive.");
        if (warnings.Any())
            return Task.FromResult<IList<string>>(warnings);

        lock (_lock)
        {
            var item = _items.FirstOrDefault(i => i.CustomerId == customer.Id && i.ProductId == product.Id
                && i.ShoppingCartType == shoppingCartType && i.StoreId == storeId);
            if (item != null)
            {
                item.Quantity += quantity;
                item.UpdatedOnUtc = DateTime.UtcNow;
            }
            else
            {
                _items.Add(new ShoppingCartItem
                {
                    Id = _nextId++,
                    CustomerId = customer.Id,
                    ProductId = product.Id,
                    ShoppingCartType = shoppingCartType,
                    StoreId = storeId,
                    Quantity = quantity,
                    CreatedOnUtc = DateTime.UtcNow,
                    UpdatedOnUtc = DateTime.UtcNow
                });
            }
        }
        return Task.FromResult<IList<string>>(warnings);
    }

    public Task DeleteShoppingCartItemAsync(ShoppingCartItem shoppingCartItem)
    {
        ArgumentNullException.ThrowIfNull(shoppingCartItem);
        lock (_lock)
            _items.RemoveAll(i => i.Id == shoppingCartItem.Id);
        return Task.CompletedTask;
    }

    public Task ClearShoppingCartAsync(Customer customer, int storeId)
    {
        ArgumentNullException.ThrowIfNull(customer);
        lock (_lock)
            _items.RemoveAll(i => i.CustomerId == customer.Id && i.ShoppingCartType == ShoppingCartType.ShoppingCart
                && (storeId == 0 || i.StoreId == storeId));
        return Task.CompletedTask;
    }
}
