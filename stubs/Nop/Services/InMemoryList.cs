// Stand-in for nopCommerce 4.70's tables: the insert and update of the services that keep their entities in memory.
using Nop.Core;

namespace Nop.Services;

internal static class InMemoryList
{
    // the next id after the highest one, as an identity column gives
    public static Task InsertAsync<T>(List<T> list, T entity, object gate) where T : BaseEntity
    {
        ArgumentNullException.ThrowIfNull(entity);
        lock (gate)
        {
            entity.Id = list.Count == 0 ? 1 : list.Max(e => e.Id) + 1;
            list.Add(entity);
        }
        return Task.CompletedTask;
    }

    public static Task UpdateAsync<T>(List<T> list, T entity, object gate) where T : BaseEntity
    {
        ArgumentNullException.ThrowIfNull(entity);
        lock (gate)
        {
            var index = list.FindIndex(e => e.Id == entity.Id);
            if (index >= 0)
                list[index] = entity;
        }
        return Task.CompletedTask;
    }
}
