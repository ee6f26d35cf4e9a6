// Stand-in for nopCommerce 4.70's store program page models (home page, cart, payment step).
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Orders;

namespace Nop.Web.Models;

public class HomeModel
{
    public IList<(Product Product, decimal Price)> Products { get; set; } = new List<(Product, decimal)>();
    public IList<Currency> Currencies { get; set; } = new List<Currency>();
    public Currency WorkingCurrency { get; set; }
}

public class CartModel
{
    public IList<(ShoppingCartItem Item, Product Product, decimal Price)> Lines { get; set; } = new List<(ShoppingCartItem, Product, decimal)>();
    public decimal Total { get; set; }
    public Currency WorkingCurrency { get; set; }
}

public class PaymentInfoPageModel
{
    public string PaymentMethodName { get; set; }
    public Type PublicViewComponent { get; set; }
    public IList<string> Warnings { get; set; } = new List<string>();
}
