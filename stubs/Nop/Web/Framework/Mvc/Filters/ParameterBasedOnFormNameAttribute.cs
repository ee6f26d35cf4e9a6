// Stand-in for nopCommerce 4.70: ParameterBasedOnFormNameAttribute, a bool action argument from a posted button.
using Microsoft.AspNetCore.Mvc.Filters;

namespace Nop.Web.Framework.Mvc.Filters;

public class ParameterBasedOnFormNameAttribute(string formKeyName, string actionParameterName) : ActionFilterAttribute
{
    public override void OnActionExecuting(ActionExecutingContext context)
    {
        var request = context.HttpContext.Request;
        context.ActionArguments[actionParameterName] = request.HasFormContentType && request.Form.ContainsKey(formKeyName);
    }
}
