// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Orders.OrderItem (a line of an order).
namespace Nop.Core.Domain.Orders;

public class OrderItem : BaseEntity
{
    public Guid OrderItemGuid { get; set; }
    public int OrderId { get; set; }
    public int ProductId { get; set; }
    public int Quantity { get; set; }
    public decimal UnitPriceInclTax { get; set; }
    public decimal PriceInclTax { get; set; }
}
