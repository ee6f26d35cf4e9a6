// Stand-in for nopCommerce 4.70: Nop.Services.Catalog.IProductService.
using Nop.Core.Domain.Catalog;

namespace Nop.Services.Catalog;

public interface IProductService
{
    Task<Product> GetProductByIdAsync(int productId);

    /// <summary>The published products shown on the home page</summary>
    Task<IList<Product>> GetAllProductsDisplayedOnHomepageAsync();
}
