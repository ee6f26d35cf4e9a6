// Stand-in for nopCommerce 4.70: the area names of Nop.Web.Framework.
namespace Nop.Web.Framework;

public static class AreaNames
{
    public const string ADMIN = "Admin";
}
