// Stand-in for nopCommerce 4.70: the access-denied answer of Nop.Web.Framework.Security (403).
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Nop.Web.Framework.Security;

public class AccessDeniedResult : ContentResult
{
    public AccessDeniedResult()
    {
        StatusCode = StatusCodes.Status403Forbidden;
        ContentType = "text/html; charset=utf-8";
        Content = "<!DOCTYPE html><html><head><title>Access denied</title></head><body><h1>Access denied</h1><p>You do not have permission to perform the selected operation.</p></body></html>";
    }
}
