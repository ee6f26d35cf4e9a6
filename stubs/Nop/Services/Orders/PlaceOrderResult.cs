// Stand-in for nopCommerce 4.70: Nop.Services.Orders.PlaceOrderResult.
using Nop.Core.Domain.Orders;

namespace Nop.Services.Orders;

public class PlaceOrderResult
{
    public IList<string> Errors { get; set; } = new List<string>();

    public bool Success => !Errors.Any();

    public void AddError(string error) => Errors.Add(error);

    public Order PlacedOrder { get; set; }
}
