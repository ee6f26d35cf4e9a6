// Stand-in for nopCommerce 4.70: the mapping rules shared by the table creation and linq2db.
using System.Reflection;

namespace Nop.Data;

/// <summary>
/// Which properties of an entity are stored: public read/write properties of plain column types, Id first
/// </summary>
public static class EntityMapping
{
    private static readonly Type[] _columnTypes =
    {
        typeof(int), typeof(decimal), typeof(bool), typeof(DateTime), typeof(Guid), typeof(string)
    };

    /// <summary>
    /// Gets the stored properties of an entity type
    /// </summary>
    public static IEnumerable<PropertyInfo> GetColumnProperties(Type entityType)
    {
        return entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
            .Where(p => _columnTypes.Contains(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType))
            .OrderBy(p => p.Name != nameof(Core.BaseEntity.Id));
    }

    /// <summary>
    /// Gets whether a property may hold null
    /// </summary>
    public static bool IsNullable(PropertyInfo property)
    {
        return !property.PropertyType.IsValueType || Nullable.GetUnderlyingType(property.PropertyType) != null;
    }
}
