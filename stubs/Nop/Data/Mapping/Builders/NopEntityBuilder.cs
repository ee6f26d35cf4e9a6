// Stand-in for nopCommerce 4.70: Nop.Data.Mapping.Builders.NopEntityBuilder, an entity's table definition.
using FluentMigrator.Builders.Create.Table;
using Nop.Core;

namespace Nop.Data.Mapping.Builders;

/// <summary>
/// Represents the table definition of an entity, applied by Create.TableFor
/// </summary>
public abstract class NopEntityBuilder<TEntity> where TEntity : BaseEntity
{
    /// <summary>
    /// Defines the columns of the entity's table
    /// </summary>
    public abstract void MapEntity(CreateTableExpressionBuilder table);
}
