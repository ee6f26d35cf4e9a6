// Stand-in for nopCommerce 4.70: Nop.Services.Orders.IShoppingCartService.
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public interface IShoppingCartService
{
    /// <summary>The customer's items of a cart type (all types when null) in a store (all stores when 0)</summary>
    Task<IList<ShoppingCartItem>> GetShoppingCartAsync(Customer customer, ShoppingCartType? shoppingCartType = null, int storeId = 0);

    /// <summary>Adds a product (or more of it) to the cart; returns warnings, empty when added</summary>
    Task<IList<string>> AddToCartAsync(Customer customer, Product product, ShoppingCartType shoppingCartType, int storeId, int quantity = 1);

    Task DeleteShoppingCartItemAsync(ShoppingCartItem shoppingCartItem);

    /// <summary>Empties the customer's shopping cart in a store</summary>
    Task ClearShoppingCartAsync(Customer customer, int storeId);
}
