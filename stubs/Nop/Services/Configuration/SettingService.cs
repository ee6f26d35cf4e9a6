// Stand-in for nopCommerce 4.70: Nop.Services.Configuration.SettingService, keeping the settings in memory.
using System.Linq.Expressions;
using System.Reflection;
using Nop.Core.Configuration;
using Nop.Core.Domain.Messages;

namespace Nop.Services.Configuration;

public class SettingService : ISettingService
{
    // (key in lower case, store id) -> value text
    private readonly Dictionary<(string Key, int StoreId), string> _settings = new();
    private readonly object _lock = new();

    public SettingService()
    {
        SetValue($"{nameof(EmailAccountSettings)}.{nameof(EmailAccountSettings.DefaultEmailAccountId)}",
            NopSeedData.EmailAccountId.ToString(), 0);
    }

    private static (string, int) MakeKey(string key, int storeId) => (key.Trim().ToLowerInvariant(), storeId);

    private void SetValue(string key, string value, int storeId)
    {
        lock (_lock)
            _settings[MakeKey(key, storeId)] = value;
    }

    private string GetValue(string key, int storeId, bool loadSharedValueIfNotFound)
    {
        lock (_lock)
        {
            if (_settings.TryGetValue(MakeKey(key, storeId), out var value))
                return value;
            if (storeId > 0 && loadSharedValueIfNotFound && _settings.TryGetValue(MakeKey(key, 0), out value))
                return value;
            return null;
        }
    }

    private static IEnumerable<PropertyInfo> SettingProperties<T>() =>
        typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite);

    private static string GetKey<T, TPropType>(Expression<Func<T, TPropType>> keySelector)
    {
        if (keySelector.Body is not MemberExpression member || member.Member is not PropertyInfo property)
            throw new ArgumentException("Expression must select a property", nameof(keySelector));
        return $"{typeof(T).Name}.{property.Name}";
    }

    public T LoadSetting<T>(int storeId = 0) where T : ISettings, new()
    {
        var settings = new T();
        foreach (var property in SettingProperties<T>())
        {
            var text = GetValue($"{typeof(T).Name}.{property.Name}", storeId, true);
            if (text == null || !ValueConverter.CanConvert(text, property.PropertyType))
                continue;
            property.SetValue(settings, ValueConverter.FromText(text, property.PropertyType));
        }
        return settings;
    }

    public Task<T> LoadSettingAsync<T>(int storeId = 0) where T : ISettings, new() =>
        Task.FromResult(LoadSetting<T>(storeId));

    public Task SaveSettingAsync<T>(T settings, int storeId = 0) where T : ISettings, new()
    {
        foreach (var property in SettingProperties<T>())
            SetValue($"{typeof(T).Name}.{property.Name}", ValueConverter.ToText(property.GetValue(settings)), storeId);
        return Task.CompletedTask;
    }

    public Task SaveSettingAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0, bool clearCache = true) where T : ISettings, new()
    {
        SetValue(GetKey(keySelector), ValueConverter.ToText(keySelector.Compile()(settings)), storeId);
        return Task.CompletedTask;
    }

    public T GetSettingByKey<T>(string key, T defaultValue = default, int storeId = 0, bool loadSharedValueIfNotFound = false)
    {
        if (string.IsNullOrEmpty(key))
            return defaultValue;
        var text = GetValue(key, storeId, loadSharedValueIfNotFound);
        if (text == null || !ValueConverter.CanConvert(text, typeof(T)))
            return defaultValue;
        return ValueConverter.FromText<T>(text);
    }

    public Task SetSettingAsync<T>(string key, T value, int storeId = 0, bool clearCache = true)
    {
        SetValue(key, ValueConverter.ToText(value), storeId);
        return Task.CompletedTask;
    }

    public Task<bool> SettingExistsAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new()
    {
        lock (_lock)
            return Task.FromResult(_settings.ContainsKey(MakeKey(GetKey(keySelector), storeId)));
    }

    public async Task SaveSettingOverridablePerStoreAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, bool overrideForStore, int storeId = 0, bool clearCache = true) where T : ISettings, new()
    {
        if (overrideForStore || storeId == 0)
            await SaveSettingAsync(settings, keySelector, storeId, clearCache);
        else if (storeId > 0)
            await DeleteSettingAsync(settings, keySelector, storeId);
    }

    public Task DeleteSettingAsync<T>() where T : ISettings, new()
    {
        var prefix = (typeof(T).Name + ".").ToLowerInvariant();
        lock (_lock)
        {
            foreach (var key in _settings.Keys.Where(k => k.Key.StartsWith(prefix, StringComparison.Ordinal)).ToList())
                _settings.Remove(key);
        }
        return Task.CompletedTask;
    }

    public Task DeleteSettingAsync<T, TPropType>(T settings, Expression<Func<T, TPropType>> keySelector, int storeId = 0) where T : ISettings, new()
    {
        lock (_lock)
            _settings.Remove(MakeKey(GetKey(keySelector), storeId));
        return Task.CompletedTask;
    }

    /// <summary>Nothing is cached: every load reads the stored values</summary>
    public Task ClearCacheAsync() => Task.CompletedTask;
}
