// Stand-in for nopCommerce 4.70: Nop.Data.EntityRepository, IRepository on linq2db over SQLite.
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Nop.Core;

namespace Nop.Data;

/// <summary>
/// Represents the entity repository; the table is named after the type and Id is the identity key
/// </summary>
public class EntityRepository<TEntity> : IRepository<TEntity>, IDisposable where TEntity : BaseEntity
{
    private static readonly MappingSchema _mappingSchema = CreateMappingSchema();

    private readonly DataConnection _dataConnection;

    public EntityRepository(DataConfig dataConfig)
    {
        _dataConnection = new DataConnection(new DataOptions()
            .UseConnectionString(ProviderName.SQLiteMS, dataConfig.ConnectionString)
            .UseMappingSchema(_mappingSchema));
    }

    private static MappingSchema CreateMappingSchema()
    {
        var schema = new MappingSchema();
        var builder = new FluentMappingBuilder(schema);
        var type = typeof(TEntity);

        builder.HasAttribute(type, new TableAttribute(type.Name) { IsColumnAttributeRequired = true });
        foreach (var property in EntityMapping.GetColumnProperties(type))
        {
            var isId = property.Name == nameof(BaseEntity.Id);
            builder.HasAttribute(property, new ColumnAttribute(property.Name)
            {
                IsPrimaryKey = isId,
                IsIdentity = isId,
                CanBeNull = !isId && EntityMapping.IsNullable(property)
            });
        }

        builder.Build();
        return schema;
    }

    public IQueryable<TEntity> Table => _dataConnection.GetTable<TEntity>();

    public async Task<TEntity> GetByIdAsync(int? id)
    {
        if (!id.HasValue || id == 0)
            return null;

        return await Table.FirstOrDefaultAsync(entity => entity.Id == id.Value);
    }

    public async Task InsertAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);

        entity.Id = await _dataConnection.InsertWithInt32IdentityAsync(entity);
    }

    public async Task UpdateAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);

        await _dataConnection.UpdateAsync(entity);
    }

    public async Task DeleteAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);

        await _dataConnection.DeleteAsync(entity);
    }

    public void Dispose()
    {
        _dataConnection.Dispose();
    }
}
