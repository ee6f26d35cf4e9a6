// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Catalog.Category.
namespace Nop.Core.Domain.Catalog;

public class Category : BaseEntity
{
    public string Name { get; set; }
    public int ParentCategoryId { get; set; }
    public bool Published { get; set; }
    public int DisplayOrder { get; set; }
}
