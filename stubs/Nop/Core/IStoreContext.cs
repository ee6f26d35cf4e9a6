// Stand-in for nopCommerce 4.70: Nop.Core.IStoreContext, the current store and the admin's store scope.
using Nop.Core.Domain.Stores;

namespace Nop.Core;

/// <summary>
/// Store context
/// </summary>
public interface IStoreContext
{
    Task<Store> GetCurrentStoreAsync();

    /// <summary>
    /// Gets the store scope chosen in the admin area (0 for all stores)
    /// </summary>
    Task<int> GetActiveStoreScopeConfigurationAsync();
}
