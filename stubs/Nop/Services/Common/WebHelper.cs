// Stand-in for nopCommerce 4.70: Nop.Core.WebHelper, URLs and client address of the current request.
using System.Net;
using Microsoft.AspNetCore.Http;
using Nop.Core;

namespace Nop.Services.Common;

public class WebHelper(IHttpContextAccessor httpContextAccessor, IStoreContext storeContext) : IWebHelper
{
    private HttpRequest Request => httpContextAccessor?.HttpContext?.Request is { Host.HasValue: true } request ? request : null;

    private string StoreUrl() => storeContext.GetCurrentStoreAsync().GetAwaiter().GetResult().Url.TrimEnd('/') + "/";

    public string GetStoreHost(bool useSsl) => Request == null
        ? StoreUrl()
        : $"{(useSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp)}{Uri.SchemeDelimiter}{Request.Host.Value}/";

    public string GetStoreLocation(bool? useSsl = null) => Request == null
        ? StoreUrl()
        : (GetStoreHost(useSsl ?? Request.IsHttps).TrimEnd('/') + Request.PathBase).TrimEnd('/') + "/";

    public string GetCurrentIpAddress()
    {
        var address = httpContextAccessor?.HttpContext?.Connection.RemoteIpAddress;
        if (address == null)
            return string.Empty;
        if (address.IsIPv4MappedToIPv6)
            address = address.MapToIPv4();
        if (address.Equals(IPAddress.IPv6Loopback))
            address = IPAddress.Loopback;
        return address.ToString();
    }
}
