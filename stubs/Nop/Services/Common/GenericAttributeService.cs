// Stand-in for nopCommerce 4.70: Nop.Services.Common.GenericAttributeService, keeping the attributes in memory.
using Nop.Core;
using Nop.Core.Domain.Common;

namespace Nop.Services.Common;

public class GenericAttributeService : IGenericAttributeService
{
    private readonly List<GenericAttribute> _attributes = new();
    private readonly object _lock = new();
    private int _nextId = 1;

    private GenericAttribute Find(BaseEntity entity, string key, int storeId) =>
        _attributes.FirstOrDefault(a => a.EntityId == entity.Id && a.KeyGroup == entity.GetType().Name
            && a.StoreId == storeId && string.Equals(a.Key, key, StringComparison.OrdinalIgnoreCase));

    public Task<TPropType> GetAttributeAsync<TPropType>(BaseEntity entity, string key, int storeId = 0, TPropType defaultValue = default)
    {
        ArgumentNullException.ThrowIfNull(entity);
        string text;
        lock (_lock)
            text = Find(entity, key, storeId)?.Value;
        if (string.IsNullOrEmpty(text) || !ValueConverter.CanConvert(text, typeof(TPropType)))
            return Task.FromResult(defaultValue);
        return Task.FromResult(ValueConverter.FromText<TPropType>(text));
    }

    public Task SaveAttributeAsync<TPropType>(BaseEntity entity, string key, TPropType value, int storeId = 0)
    {
        ArgumentNullException.ThrowIfNull(entity);
        var text = ValueConverter.ToText(value);
        lock (_lock)
        {
            var attribute = Find(entity, key, storeId);
            if (string.IsNullOrWhiteSpace(text))
            {
                if (attribute != null)
                    _attributes.Remove(attribute);
            }
            else if (attribute != null)
            {
                attribute.Value = text;
                attribute.CreatedOrUpdatedDateUTC = DateTime.UtcNow;
            }
            else
            {
                _attributes.Add(new GenericAttribute
                {
                    Id = _nextId++,
                    EntityId = entity.Id,
                    KeyGroup = entity.GetType().Name,
                    Key = key,
                    Value = text,
                    StoreId = storeId,
                    CreatedOrUpdatedDateUTC = DateTime.UtcNow
                });
            }
        }
        return Task.CompletedTask;
    }
}
