// Stand-in for nopCommerce 4.70: Nop.Data's IRepository on linq2db over SQLite, and the data layer's start-up (repositories, migrations).
using System.Reflection;
using FluentMigrator.Runner;
using LinqToDB;
using LinqToDB.Async;
using LinqToDB.Data;
using LinqToDB.Mapping;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core;

namespace Nop.Data;

public interface IRepository<TEntity> where TEntity : BaseEntity
{
    IQueryable<TEntity> Table { get; }
    Task<TEntity> GetByIdAsync(int? id);
    Task InsertAsync(TEntity entity);
    Task UpdateAsync(TEntity entity);
    Task DeleteAsync(TEntity entity);
}

public class DataConfig
{
    public string ConnectionString { get; set; }
}

// the table is named after the type; columns are the read/write properties of plain types, Id first
public static class EntityMapping
{
    private static readonly Type[] _columnTypes = { typeof(int), typeof(decimal), typeof(bool), typeof(DateTime), typeof(Guid), typeof(string) };

    public static IEnumerable<PropertyInfo> GetColumnProperties(Type entityType) =>
        entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
            .Where(p => _columnTypes.Contains(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
            .OrderBy(p => p.Name != nameof(BaseEntity.Id));

    public static bool IsNullable(PropertyInfo property) =>
        !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null;
}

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

    public async Task<TEntity> GetByIdAsync(int? id) =>
        id is null or 0 ? null : await Table.FirstOrDefaultAsync(entity => entity.Id == id.Value);

    /// <summary>
    /// Publishes no inserted event; nopCommerce's repository raises one after each insert unless
    /// the caller turns it off.
    /// </summary>
    public async Task InsertAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);
        entity.Id = await _dataConnection.InsertWithInt32IdentityAsync(entity);
    }

    /// <summary>
    /// Publishes no updated event, which nopCommerce raises by default after each update.
    /// </summary>
    public async Task UpdateAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);
        await _dataConnection.UpdateAsync(entity);
    }

    /// <summary>
    /// Always deletes the row and publishes no event; nopCommerce instead flags soft-deletable
    /// entities as deleted and raises a deleted event.
    /// </summary>
    public async Task DeleteAsync(TEntity entity)
    {
        ArgumentNullException.ThrowIfNull(entity);
        await _dataConnection.DeleteAsync(entity);
    }

    public void Dispose() => _dataConnection.Dispose();
}

public static class NopDataExtensions
{
    public static IServiceCollection AddNopData(this IServiceCollection services, string connectionString)
    {
        services.AddSingleton(new DataConfig { ConnectionString = connectionString });
        services.AddScoped(typeof(IRepository<>), typeof(EntityRepository<>));
        return services;
    }

    public static void ApplyUpMigrations(this IServiceProvider serviceProvider, params Assembly[] assemblies)
    {
        var dataConfig = serviceProvider.GetRequiredService<DataConfig>();
        using var migrationServices = new ServiceCollection()
            .AddFluentMigratorCore()
            .ConfigureRunner(runner => runner
                .AddSQLite()
                .WithGlobalConnectionString(dataConfig.ConnectionString)
                .ScanIn(assemblies).For.Migrations())
            .BuildServiceProvider(false);
        using var scope = migrationServices.CreateScope();
        scope.ServiceProvider.GetRequiredService<IMigrationRunner>().MigrateUp();
    }
}
