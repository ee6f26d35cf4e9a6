// Stand-in for nopCommerce 4.70: Nop.Services.Common's IGenericAttributeService, keeping the attributes in memory.
using Nop.Core;

namespace Nop.Services.Common;

public interface IGenericAttributeService
{
    Task<TPropType> GetAttributeAsync<TPropType>(BaseEntity entity, string key, int storeId = 0, TPropType defaultValue = default);
    Task SaveAttributeAsync<TPropType>(BaseEntity entity, string key, TPropType value, int storeId = 0);
}

public class GenericAttributeService : IGenericAttributeService
{
    // (key group, entity id, key in lower case, store id) -> value text
    private readonly Dictionary<(string, int, string, int), string> _attributes = new();
    private readonly object _lock = new();

    private static (string, int, string, int) MakeKey(BaseEntity entity, string key, int storeId)
    {
        ArgumentNullException.ThrowIfNull(entity);
        return (entity.GetType().Name, entity.Id, key.ToLowerInvariant(), storeId);
    }

    public Task<TPropType> GetAttributeAsync<TPropType>(BaseEntity entity, string key, int storeId = 0, TPropType defaultValue = default)
    {
        string text;
        lock (_lock)
            text = _attributes.GetValueOrDefault(MakeKey(entity, key, storeId));
        // Text that cannot be converted to the requested type gives the default value here;
        // nopCommerce's conversion throws instead.
        if (string.IsNullOrEmpty(text) || !ValueConverter.CanConvert(text, typeof(TPropType)))
            return Task.FromResult(defaultValue);
        return Task.FromResult(ValueConverter.FromText<TPropType>(text));
    }

    public Task SaveAttributeAsync<TPropType>(BaseEntity entity, string key, TPropType value, int storeId = 0)
    {
        var attributeKey = MakeKey(entity, key, storeId);
        var text = ValueConverter.ToText(value);
        lock (_lock)
        {
            if (string.IsNullOrWhiteSpace(text))
                _attributes.Remove(attributeKey);
            else
                _attributes[attributeKey] = text;
        }
        return Task.CompletedTask;
    }
}
