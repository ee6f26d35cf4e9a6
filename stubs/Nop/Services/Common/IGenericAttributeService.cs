// Stand-in for nopCommerce 4.70: Nop.Services.Common.IGenericAttributeService.
using Nop.Core;

namespace Nop.Services.Common;

public interface IGenericAttributeService
{
    /// <summary>Value stored under the key for the entity, or the default when none</summary>
    Task<TPropType> GetAttributeAsync<TPropType>(BaseEntity entity, string key, int storeId = 0, TPropType defaultValue = default);

    /// <summary>Stores the value under the key for the entity; an empty value deletes it</summary>
    Task SaveAttributeAsync<TPropType>(BaseEntity entity, string key, TPropType value, int storeId = 0);
}
