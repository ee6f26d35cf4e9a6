// Stand-in for nopCommerce 4.70: Nop.Data.Migrations.NopMigrationAttribute, a migration versioned by its date.
using System.Globalization;
using FluentMigrator;

namespace Nop.Data.Migrations;

/// <summary>
/// Marks a migration; its version is the ticks of the given date and time
/// </summary>
public class NopMigrationAttribute : MigrationAttribute
{
    private static readonly string[] _formats =
    {
        "yyyy/MM/dd HH:mm:ss:fffffff", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd", "yyyy-MM-dd"
    };

    public NopMigrationAttribute(string dateTime, string description)
        : base(GetVersion(dateTime), description)
    {
    }

    public NopMigrationAttribute(string dateTime, string description, MigrationProcessType targetMigrationProcess)
        : this(dateTime, description)
    {
        TargetMigrationProcess = targetMigrationProcess;
    }

    /// <summary>
    /// Gets the process the migration belongs to
    /// </summary>
    public MigrationProcessType TargetMigrationProcess { get; } = MigrationProcessType.NoMatter;

    private static long GetVersion(string dateTime)
    {
        return DateTime.TryParseExact(dateTime, _formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
            ? date.Ticks
            : DateTime.Parse(dateTime, CultureInfo.InvariantCulture).Ticks;
    }
}
