// Stand-in for nopCommerce 4.70: Nop.Services.Configuration's ISettingService, keeping the settings in memory.
using System.Linq.Expressions;
using System.Reflection;
using Nop.Core.Configuration;
using Nop.Core.Domain.Messages;

namespace Nop.Services.Configuration;

public interface ISettingService
{
    Task<T> LoadSettingAsync<T>(int storeId = 0) where T : ISettings, new();
    T LoadSetting<T>(int storeId = 0) where T : ISettings, new();
    Task SaveSettingAsync<T>(T settings, int storeId = 0) where T : ISettings, new();
    T GetSettingByKey<T>(string key, T defaultValue = default, int storeId = 0, bool loadSharedValueIfNotFound = false);
    Task<bool> SettingExistsAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new();
    Task SaveSettingOverridablePerStoreAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, bool overrideForStore, int storeId = 0, bool clearCache = true) where T : ISettings, new();
    Task DeleteSettingAsync<T>() where T : ISettings, new();
    Task ClearCacheAsync();
}

public class SettingService : ISettingService
{
    // (key in lower case, store id) -> value text
    private readonly Dictionary<(string Key, int StoreId), string> _settings = new();

    public SettingService()
    {
        SetValue($"{nameof(EmailAccountSettings)}.{nameof(EmailAccountSettings.DefaultEmailAccountId)}", NopSeedData.EmailAccountId.ToString(), 0);
    }

    private static (string, int) MakeKey(string key, int storeId) => (key.Trim().ToLowerInvariant(), storeId);

    private void SetValue(string key, string value, int storeId)
    {
        lock (_settings)
            _settings[MakeKey(key, storeId)] = value;
    }

    private string GetValue(string key, int storeId, bool loadSharedValueIfNotFound)
    {
        lock (_settings)
            return _settings.GetValueOrDefault(MakeKey(key, storeId))
                ?? (storeId > 0 && loadSharedValueIfNotFound ? _settings.GetValueOrDefault(MakeKey(key, 0)) : null);
    }

    private static IEnumerable<PropertyInfo> SettingProperties<T>() => typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite);

    private static string GetKey<T, TPropType>(Expression<Func<T, TPropType>> keySelector) =>
        keySelector.Body is MemberExpression { Member: PropertyInfo property }
            ? $"{typeof(T).Name}.{property.Name}"
            : throw new ArgumentException("Expression must select a property", nameof(keySelector));

    public T LoadSetting<T>(int storeId = 0) where T : ISettings, new()
    {
        var settings = new T();
        foreach (var property in SettingProperties<T>())
        {
            var text = GetValue($"{typeof(T).Name}.{property.Name}", storeId, true);
            if (text != null && ValueConverter.CanConvert(text, property.PropertyType))
                property.SetValue(settings, ValueConverter.FromText(text, property.PropertyType));
        }
        return settings;
    }

    public Task<T> LoadSettingAsync<T>(int storeId = 0) where T : ISettings, new() => Task.FromResult(LoadSetting<T>(storeId));

    public Task SaveSettingAsync<T>(T settings, int storeId = 0) where T : ISettings, new()
    {
        // Saves every read-write property; nopCommerce skips properties whose type cannot be
        // converted from a string.
        foreach (var property in SettingProperties<T>())
            SetValue($"{typeof(T).Name}.{property.Name}", ValueConverter.ToText(property.GetValue(settings)), storeId);
        return Task.CompletedTask;
    }

    public T GetSettingByKey<T>(string key, T defaultValue = default, int storeId = 0, bool loadSharedValueIfNotFound = false)
    {
        var text = string.IsNullOrEmpty(key) ? null : GetValue(key, storeId, loadSharedValueIfNotFound);
        return text == null || !ValueConverter.CanConvert(text, typeof(T)) ? defaultValue : ValueConverter.FromText<T>(text);
    }

    public Task<bool> SettingExistsAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new()
    {
        lock (_settings)
            return Task.FromResult(_settings.ContainsKey(MakeKey(GetKey(keySelector), storeId)));
    }

    public Task SaveSettingOverridablePerStoreAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, bool overrideForStore, int storeId = 0, bool clearCache = true) where T : ISettings, new()
    {
        var key = GetKey(keySelector);
        if (overrideForStore || storeId == 0)
            SetValue(key, ValueConverter.ToText(keySelector.Compile()(settings)), storeId);
        else
            lock (_settings)
                _settings.Remove(MakeKey(key, storeId));
        return Task.CompletedTask;
    }

    public Task DeleteSettingAsync<T>() where T : ISettings, new()
    {
        // Removes every key that starts with the type name and a dot. nopCommerce removes only the
        // keys named after the type's current properties, so other keys with that prefix survive
        // there.
        var prefix = (typeof(T).Name + ".").ToLowerInvariant();
        lock (_settings)
            foreach (var key in _settings.Keys.Where(k => k.Key.StartsWith(prefix, StringComparison.Ordinal)).ToList())
                _settings.Remove(key);
        return Task.CompletedTask;
    }

    public Task ClearCacheAsync() => Task.CompletedTask;
}
