// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Mvc.Routing.IRouteProvider, a plug-in's routes.
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.Mvc.Routing;

public interface IRouteProvider
{
    void RegisterRoutes(IEndpointRouteBuilder endpointRouteBuilder);
    int Priority { get; }
}
