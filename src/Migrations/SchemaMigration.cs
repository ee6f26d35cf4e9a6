using FluentMigrator;
using Nop.Data.Extensions;
using Nop.Data.Migrations;
using Nop.Plugin.Payments.HalkBankPos.Domains;

namespace Nop.Plugin.Payments.HalkBankPos.Migrations;

/// <summary>
/// Creates the plug-in's tables when it is installed
/// </summary>
[NopMigration("2024/01/01 00:00:00", "Payments.HalkBankPos base schema", MigrationProcessType.Installation)]
public class SchemaMigration : AutoReversingMigration
{
    /// <summary>
    /// Collect the UP migration expressions
    /// </summary>
    public override void Up()
    {
        Create.TableFor<HalkBankPosOrder>();
        Create.TableFor<HalkBankInstallment>();
        Create.TableFor<HalkBankCategoryInstallment>();
    }
}
