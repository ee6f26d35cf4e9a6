// Stand-in for nopCommerce 4.70: Nop.Core.WebHelper, URLs and client address of the current request.
using System.Net;
using Microsoft.AspNetCore.Http;
using Nop.Core;

namespace Nop.Services.Common;

public class WebHelper : IWebHelper
{
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IStoreContext _storeContext;

    public WebHelper(IHttpContextAccessor httpContextAccessor, IStoreContext storeContext)
    {
        _httpContextAccessor = httpContextAccessor;
        _storeContext = storeContext;
    }

    private HttpRequest Request => _httpContextAccessor?.HttpContext?.Request;

    private string StoreUrl() => _storeContext.GetCurrentStoreAsync().GetAwaiter().GetResult().Url.TrimEnd('/') + "/";

    public string GetStoreHost(bool useSsl)
    {
        var request = Request;
        if (request == null || !request.Host.HasValue)
            return StoreUrl();
        return $"{(useSsl ? Uri.UriSchemeHttps : Uri.UriSchemeHttp)}{Uri.SchemeDelimiter}{request.Host.Value}/";
    }

    public string GetStoreLocation(bool? useSsl = null)
    {
        var request = Request;
        if (request == null || !request.Host.HasValue)
            return StoreUrl();
        var location = GetStoreHost(useSsl ?? request.IsHttps).TrimEnd('/') + request.PathBase;
        return location.TrimEnd('/') + "/";
    }

    public string GetCurrentIpAddress()
    {
        var address = _httpContextAccessor?.HttpContext?.Connection.RemoteIpAddress;
        if (address == null)
            return string.Empty;
        if (address.IsIPv4MappedToIPv6)
            address = address.MapToIPv4();
        if (address.Equals(IPAddress.IPv6Loopback))
            address = IPAddress.Loopback;
        return address.ToString();
    }

    public string GetThisPageUrl(bool includeQueryString)
    {
        var request = Request;
        if (request == null || !request.Host.HasValue)
            return string.Empty;
        var url = $"{GetStoreHost(request.IsHttps).TrimEnd('/')}{request.PathBase}{request.Path}";
        if (includeQueryString)
            url += request.QueryString;
        return url;
    }
}
