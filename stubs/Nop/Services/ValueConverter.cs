// Stand-in for nopCommerce 4.70: the invariant-culture type conversion of stored values (CommonHelper.To and its list converter).
using System.ComponentModel;
using System.Globalization;

namespace Nop.Services;

internal static class ValueConverter
{
    private static bool IsStringList(Type type) => type == typeof(List<string>) || type == typeof(IList<string>);

    public static string ToText(object value) => value switch
    {
        null => string.Empty,
        IEnumerable<string> list => string.Join(",", list),
        _ => TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value) ?? string.Empty
    };

    public static bool CanConvert(string text, Type type)
    {
        var converter = TypeDescriptor.GetConverter(type);
        return IsStringList(type) || converter.CanConvertFrom(typeof(string)) && converter.IsValid(text);
    }

    public static object FromText(string text, Type type) => IsStringList(type)
        ? (text ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList()
        : TypeDescriptor.GetConverter(type).ConvertFromString(null, CultureInfo.InvariantCulture, text);

    public static T FromText<T>(string text) => (T)FromText(text, typeof(T));
}
