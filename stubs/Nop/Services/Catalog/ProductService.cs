// Stand-in for nopCommerce 4.70: Nop.Services.Catalog.ProductService over the seeded products.
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog;

public class ProductService : IProductService
{
    private readonly List<Product> _products = NopSeedData.Products();

    public Task<Product> GetProductByIdAsync(int productId) =>
        Task.FromResult(_products.FirstOrDefault(p => p.Id == productId && !p.Deleted));

    public Task<IList<Product>> GetAllProductsDisplayedOnHomepageAsync() =>
        Task.FromResult<IList<Product>>(_products.Where(p => p.Published && !p.Deleted).ToList());
}
