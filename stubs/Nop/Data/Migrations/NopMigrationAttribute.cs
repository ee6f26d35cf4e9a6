// Stand-in for nopCommerce 4.70: Nop.Data.Migrations' NopMigrationAttribute (a migration versioned by its date) and MigrationProcessType.
using System.Globalization;
using FluentMigrator;

namespace Nop.Data.Migrations;

public class NopMigrationAttribute : MigrationAttribute
{
    public NopMigrationAttribute(string dateTime, string description, MigrationProcessType targetMigrationProcess)
        : base(DateTime.ParseExact(dateTime, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture).Ticks, description)
    {
    }
}

public enum MigrationProcessType
{
    NoMatter,
    Installation,
    Update
}
