// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Stores.Store.
namespace Nop.Core.Domain.Stores;

public class Store : BaseEntity
{
    public string Name { get; set; }
    public string Url { get; set; }
}
