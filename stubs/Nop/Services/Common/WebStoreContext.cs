// Stand-in for nopCommerce 4.70: Nop.Web.Framework.WebStoreContext, the IStoreContext of a one-store program.
using Microsoft.Extensions.Configuration;
using Nop.Core;
using Nop.Core.Domain.Stores;

namespace Nop.Services.Common;

public class WebStoreContext : IStoreContext
{
    /// <summary>Configuration key of the store's URL (default "http://localhost/")</summary>
    public const string StoreUrlConfigurationKey = "Store:Url";

    private readonly Store _store;

    public WebStoreContext(IConfiguration configuration = null)
    {
        _store = NopSeedData.Store(configuration?[StoreUrlConfigurationKey]);
    }

    public Task<Store> GetCurrentStoreAsync() => Task.FromResult(_store);

    /// <summary>One store only, so the admin always works on the shared scope</summary>
    public Task<int> GetActiveStoreScopeConfigurationAsync() => Task.FromResult(0);
}
