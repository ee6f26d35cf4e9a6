// Stand-in for nopCommerce 4.70: Nop.Data.Migrations.MigrationProcessType, when a migration is meant to run.
namespace Nop.Data.Migrations;

/// <summary>
/// Represents the process a migration belongs to
/// </summary>
public enum MigrationProcessType
{
    NoMatter,
    Installation,
    Update
}
