// Stand-in for nopCommerce 4.70's store program admin page models (start page, order page).
using Nop.Core.Domain.Orders;
using Nop.Services.Payments;
using Nop.Web.Framework.Menu;

namespace Nop.Web.Areas.Admin.Models;

public class AdminHomeModel
{
    public SiteMapNode RootNode { get; set; }
    public IList<(IPaymentMethod PaymentMethod, bool Active, string ConfigurationUrl)> PaymentMethods { get; set; } =
        new List<(IPaymentMethod, bool, string)>();
}

public class OrderPageModel
{
    public Order Order { get; set; }
    public IList<OrderNote> Notes { get; set; } = new List<OrderNote>();
    /// <summary>The widgets of the order details zone: their view component and zone</summary>
    public IList<(Type ViewComponent, string WidgetZone)> Widgets { get; set; } = new List<(Type, string)>();
}
