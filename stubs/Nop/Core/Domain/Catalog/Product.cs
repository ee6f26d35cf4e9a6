// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Catalog's Product and ProductCategory (product-to-category link).
namespace Nop.Core.Domain.Catalog;

public class Product : BaseEntity
{
    public string Name { get; set; }
    public string ShortDescription { get; set; }
    public decimal Price { get; set; }
}

public class ProductCategory : BaseEntity
{
    public int ProductId { get; set; }
    public int CategoryId { get; set; }
}
