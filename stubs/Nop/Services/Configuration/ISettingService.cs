// Stand-in for nopCommerce 4.70: Nop.Services.Configuration.ISettingService.
using System.Linq.Expressions;
using Nop.Core.Configuration;

namespace Nop.Services.Configuration;

public interface ISettingService
{
    /// <summary>Loads a settings class; a missing store value falls back to the shared (store 0) value</summary>
    Task<T> LoadSettingAsync<T>(int storeId = 0) where T : ISettings, new();

    T LoadSetting<T>(int storeId = 0) where T : ISettings, new();

    /// <summary>Saves every property of a settings class as "ClassName.Property" for the store</summary>
    Task SaveSettingAsync<T>(T settings, int storeId = 0) where T : ISettings, new();

    /// <summary>Saves one property of a settings class for the store</summary>
    Task SaveSettingAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0, bool clearCache = true) where T : ISettings, new();

    T GetSettingByKey<T>(string key, T defaultValue = default, int storeId = 0, bool loadSharedValueIfNotFound = false);

    Task SetSettingAsync<T>(string key, T value, int storeId = 0, bool clearCache = true);

    /// <summary>Whether a value of this property is stored for exactly this store</summary>
    Task<bool> SettingExistsAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new();

    /// <summary>Saves the property for the store when overridden (or for store 0), else deletes the store's own value</summary>
    Task SaveSettingOverridablePerStoreAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, bool overrideForStore, int storeId = 0, bool clearCache = true) where T : ISettings, new();

    /// <summary>Deletes every stored value of a settings class, for all stores</summary>
    Task DeleteSettingAsync<T>() where T : ISettings, new();

    Task DeleteSettingAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new();

    Task ClearCacheAsync();
}
