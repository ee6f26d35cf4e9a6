// Stand-in for nopCommerce 4.70: Nop.Services.Catalog.ICategoryService.
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog;

public interface ICategoryService
{
    Task<IList<Category>> GetAllCategoriesAsync(int storeId = 0, bool showHidden = false);

    Task<Category> GetCategoryByIdAsync(int categoryId);

    /// <summary>The category links of a product</summary>
    Task<IList<ProductCategory>> GetProductCategoriesByProductIdAsync(int productId, bool showHidden = false);
}
