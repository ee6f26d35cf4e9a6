/*
 * Registers five named routes, each mapping a fixed URL to one controller action. One route is the
 * admin configuration page and four are public HalkBankPos actions for success, 3D failure, 3D
 * payment and BIN control.
 */
namespace Nop.Plugin.Payments.HalkBankPos.Infrastructure;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Routing;
using Nop.Web.Framework.Mvc.Routing;

/// <summary>
/// Represents plugin route provider
/// </summary>
public class RouteProvider : IRouteProvider
{
    public void RegisterRoutes(IEndpointRouteBuilder endpointRouteBuilder)
    {
        // The area value "Admin" is what makes ViewLocationExpander search the plugin's
        // Areas/Admin view folder for this page.
        endpointRouteBuilder.MapControllerRoute(HalkBankPosDefault.CONFIGURATION_ROUTE_NAME,
                      "Admin/HalkBankConfigure/Configure",
                       new { controller = "HalkBankConfigure", action = "Configure", area = "Admin" });

        endpointRouteBuilder.MapControllerRoute(HalkBankPosDefault.SUCCESS_ROUTE_NAME,
                     "HalkBankPos/Success",
                      new { controller = "HalkBankPos", action = "Success" });
        endpointRouteBuilder.MapControllerRoute(HalkBankPosDefault.FAIL_ROUTE_NAME,
                    "HalkBankPos/ThreeDResultFail",
                     new { controller = "HalkBankPos", action = "ThreeDResultFail" });
        // This route and the BIN control route use the same controller as the success and failure
        // routes.
        endpointRouteBuilder.MapControllerRoute(HalkBankPosDefault.THREE_D_PAYMENT,
                     "HalkBankPos/ThreeDPayment",
                      new { controller = "HalkBankPos", action = "ThreeDPayment" });
        endpointRouteBuilder.MapControllerRoute(HalkBankPosDefault.BIN_CONTROL,
                    "HalkBankPos/BinControl",
                     new { controller = "HalkBankPos", action = "BinControl" });
    }

    /// <summary>
    /// Priority is the value the framework uses to order this provider among other route providers.
    /// </summary>
    public int Priority => 1;
}
