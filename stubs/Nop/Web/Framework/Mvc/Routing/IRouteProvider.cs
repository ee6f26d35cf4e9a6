// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Mvc.Routing.IRouteProvider, a plug-in's routes.
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.Mvc.Routing;

/// <summary>
/// Route provider
/// </summary>
public interface IRouteProvider
{
    void RegisterRoutes(IEndpointRouteBuilder endpointRouteBuilder);

    int Priority { get; }
}
