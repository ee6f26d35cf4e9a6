// Stand-in for nopCommerce 4.70's store program routes (Nop.Web.Infrastructure.RouteProvider): the named routes of its pages.
namespace Nop.Web.Infrastructure;

public static class RouteProvider
{
    public static void RegisterRoutes(IEndpointRouteBuilder endpointRouteBuilder)
    {
        endpointRouteBuilder.MapControllerRoute("Homepage", "", new { controller = "Home", action = "Index" });
        endpointRouteBuilder.MapControllerRoute("ChangeCurrency", "changecurrency/{customercurrency:min(0)}",
            new { controller = "Home", action = "SetCurrency" });
        endpointRouteBuilder.MapControllerRoute("ShoppingCart", "cart/", new { controller = "ShoppingCart", action = "Cart" });
        endpointRouteBuilder.MapControllerRoute("AddProductToCart", "cart/add", new { controller = "ShoppingCart", action = "AddProductToCart" });
        endpointRouteBuilder.MapControllerRoute("CheckoutPaymentMethod", "checkout/paymentmethod", new { controller = "Checkout", action = "PaymentMethod" });
        endpointRouteBuilder.MapControllerRoute("CheckoutPaymentInfo", "checkout/paymentinfo", new { controller = "Checkout", action = "PaymentInfo" });
        endpointRouteBuilder.MapControllerRoute("CheckoutCompleted", "checkout/completed/{orderId:min(0)}",
            new { controller = "Checkout", action = "Completed" });
    }
}
