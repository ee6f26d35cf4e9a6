// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Infrastructure.AdminWidgetZones, admin page widget zones.
namespace Nop.Web.Framework.Infrastructure;

public static class AdminWidgetZones
{
    public static string OrderDetailsBlock => "admin_order_details_block";
}
