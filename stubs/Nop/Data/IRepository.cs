// Stand-in for nopCommerce 4.70: Nop.Data.IRepository, the data access of one entity type.
using Nop.Core;

namespace Nop.Data;

/// <summary>
/// Represents an entity repository
/// </summary>
public interface IRepository<TEntity> where TEntity : BaseEntity
{
    /// <summary>
    /// Gets a queryable table of the entity
    /// </summary>
    IQueryable<TEntity> Table { get; }

    Task<TEntity> GetByIdAsync(int? id);

    /// <summary>
    /// Inserts the entity and sets its Id
    /// </summary>
    Task InsertAsync(TEntity entity);

    Task UpdateAsync(TEntity entity);

    Task DeleteAsync(TEntity entity);
}
