// Stand-in for nopCommerce 4.70: Nop.Data.Mapping.Builders.NopEntityBuilder, an entity's table definition (applied by Create.TableFor).
using FluentMigrator.Builders.Create.Table;
using Nop.Core;

namespace Nop.Data.Mapping.Builders;

public abstract class NopEntityBuilder<TEntity> where TEntity : BaseEntity
{
    public abstract void MapEntity(CreateTableExpressionBuilder table);
}
