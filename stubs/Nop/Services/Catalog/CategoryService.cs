// Stand-in for nopCommerce 4.70: Nop.Services.Catalog.CategoryService over the seeded categories.
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog;

public class CategoryService : ICategoryService
{
    private readonly List<Category> _categories = NopSeedData.Categories();
    private readonly List<ProductCategory> _productCategories = NopSeedData.ProductCategories();

    public Task<IList<Category>> GetAllCategoriesAsync(int storeId = 0, bool showHidden = false) =>
        Task.FromResult<IList<Category>>(_categories
            .Where(c => showHidden || c.Published)
            .OrderBy(c => c.DisplayOrder)
            .ToList());

    public Task<Category> GetCategoryByIdAsync(int categoryId) =>
        Task.FromResult(_categories.FirstOrDefault(c => c.Id == categoryId));

    public Task<IList<ProductCategory>> GetProductCategoriesByProductIdAsync(int productId, bool showHidden = false) =>
        Task.FromResult<IList<ProductCategory>>(_productCategories
            .Where(pc => pc.ProductId == productId)
            .Where(pc => showHidden || _categories.Any(c => c.Id == pc.CategoryId && c.Published))
            .OrderBy(pc => pc.DisplayOrder)
            .ToList());
}
