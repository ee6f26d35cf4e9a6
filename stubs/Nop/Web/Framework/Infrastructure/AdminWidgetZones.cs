// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Infrastructure.AdminWidgetZones, admin page widget zones.
namespace Nop.Web.Framework.Infrastructure;

/// <summary>
/// Represents the widget zones of the admin area
/// </summary>
public static class AdminWidgetZones
{
    /// <summary>
    /// Gets the zone in the details block of the order page
    /// </summary>
    public static string OrderDetailsBlock => "admin_order_details_block";
}
