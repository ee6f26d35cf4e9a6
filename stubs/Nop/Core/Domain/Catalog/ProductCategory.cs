// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Catalog.ProductCategory (product-to-category link).
namespace Nop.Core.Domain.Catalog;

public class ProductCategory : BaseEntity
{
    public int ProductId { get; set; }
    public int CategoryId { get; set; }
    public int DisplayOrder { get; set; }
}
