// Stand-in for nopCommerce 4.70: the enums ShoppingCartType and OrderStatus of Nop.Core.Domain.Orders.
namespace Nop.Core.Domain.Orders;

public enum ShoppingCartType
{
    ShoppingCart = 1,
    Wishlist = 2
}

public enum OrderStatus
{
    Pending = 10,
    Processing = 20,
    Complete = 30,
    Cancelled = 40
}
