// Stand-in for nopCommerce 4.70: Nop.Data.DataConfig, the database connection settings.
namespace Nop.Data;

/// <summary>
/// Represents the data settings
/// </summary>
public class DataConfig
{
    /// <summary>
    /// Gets or sets the SQLite connection string
    /// </summary>
    public string ConnectionString { get; set; }
}
