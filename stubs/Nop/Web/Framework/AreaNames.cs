// Stand-in for nopCommerce 4.70: the area names of Nop.Web.Framework.
namespace Nop.Web.Framework;

/// <summary>
/// Represents the area names
/// </summary>
public static class AreaNames
{
    public const string ADMIN = "Admin";
}
