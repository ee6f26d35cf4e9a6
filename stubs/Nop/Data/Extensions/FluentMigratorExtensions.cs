// Stand-in for nopCommerce 4.70: Nop.Data.Extensions' Create.TableFor, the table of an entity type.
using FluentMigrator.Builders.Create;
using FluentMigrator.Builders.Create.Table;
using Nop.Core;
using Nop.Data.Mapping.Builders;

namespace Nop.Data.Extensions;

public static class FluentMigratorExtensions
{
    public static void TableFor<TEntity>(this ICreateExpressionRoot expressionRoot) where TEntity : BaseEntity
    {
        var type = typeof(TEntity);
        var table = (CreateTableExpressionBuilder)expressionRoot.Table(type.Name);
        var builderType = type.Assembly.GetTypes()
            .FirstOrDefault(t => !t.IsAbstract && typeof(NopEntityBuilder<TEntity>).IsAssignableFrom(t));
        if (builderType != null)
        {
            ((NopEntityBuilder<TEntity>)Activator.CreateInstance(builderType)).MapEntity(table);
            // Only the builder's columns here; nopCommerce also adds Id and the other properties
            // the builder left out.
            return;
        }

        foreach (var property in EntityMapping.GetColumnProperties(type))
        {
            if (property.Name == nameof(BaseEntity.Id))
            {
                table.WithColumn(property.Name).AsInt32().Identity().PrimaryKey().NotNullable();
                continue;
            }

            var column = table.WithColumn(property.Name);
            var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            ICreateTableColumnOptionOrWithColumnSyntax typed = propertyType switch
            {
                _ when propertyType == typeof(int) => column.AsInt32(),
                _ when propertyType == typeof(decimal) => column.AsDecimal(18, 4),
                _ when propertyType == typeof(bool) => column.AsBoolean(),
                _ when propertyType == typeof(DateTime) => column.AsDateTime(),
                _ when propertyType == typeof(Guid) => column.AsGuid(),
                _ => column.AsString(int.MaxValue)
            };
            if (EntityMapping.IsNullable(property))
                typed.Nullable();
            else
                typed.NotNullable();
        }
    }
}
