// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Catalog.Product.
namespace Nop.Core.Domain.Catalog;

public class Product : BaseEntity
{
    public string Name { get; set; }
    public string ShortDescription { get; set; }
    public decimal Price { get; set; }
    public bool Published { get; set; }
    public bool Deleted { get; set; }
}
