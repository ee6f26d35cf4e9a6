// Stand-in for nopCommerce 4.70: Nop.Services.Catalog's IProductService and ICategoryService over the seeded catalog.
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog;

public interface IProductService
{
    Task<Product> GetProductByIdAsync(int productId);
    Task<IList<Product>> GetAllProductsDisplayedOnHomepageAsync();
}

public interface ICategoryService
{
    Task<IList<ProductCategory>> GetProductCategoriesByProductIdAsync(int productId);
}

public class ProductService : IProductService
{
    private readonly List<Product> _products = NopSeedData.Products();

    public Task<Product> GetProductByIdAsync(int productId) => Task.FromResult(_products.FirstOrDefault(p => p.Id == productId));

    /// <summary>
    /// Returns every seeded product, without the published, deleted and show-on-homepage filters
    /// that nopCommerce applies.
    /// </summary>
    public Task<IList<Product>> GetAllProductsDisplayedOnHomepageAsync() => Task.FromResult<IList<Product>>(_products.ToList());
}

public class CategoryService : ICategoryService
{
    private readonly List<ProductCategory> _productCategories = NopSeedData.ProductCategories();

    public Task<IList<ProductCategory>> GetProductCategoriesByProductIdAsync(int productId) =>
        Task.FromResult<IList<ProductCategory>>(_productCategories.Where(pc => pc.ProductId == productId).ToList());
}
