// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Orders.OrderNote.
namespace Nop.Core.Domain.Orders;

public class OrderNote : BaseEntity
{
    public int OrderId { get; set; }
    public string Note { get; set; }
    public bool DisplayToCustomer { get; set; }
    public DateTime CreatedOnUtc { get; set; }
}
