// Stand-in for nopCommerce 4.70: the data layer's start-up (repositories and migrations).
using System.Reflection;
using FluentMigrator.Runner;
using Microsoft.Extensions.DependencyInjection;

namespace Nop.Data;

/// <summary>
/// Registers the data layer and runs migrations
/// </summary>
public static class NopDataExtensions
{
    /// <summary>
    /// Registers IRepository&lt;T&gt; on linq2db over the SQLite database of the connection string
    /// </summary>
    public static IServiceCollection AddNopData(this IServiceCollection services, string connectionString)
    {
        services.AddSingleton(new DataConfig { ConnectionString = connectionString });
        services.AddScoped(typeof(IRepository<>), typeof(EntityRepository<>));

        return services;
    }

    /// <summary>
    /// Runs the up migrations ([NopMigration] classes) of the given assemblies on the database
    /// </summary>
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
