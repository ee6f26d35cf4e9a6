// Stand-in for nopCommerce 4.70: ParameterBasedOnFormNameAttribute, a bool action argument from a posted button.
using Microsoft.AspNetCore.Mvc.Filters;

namespace Nop.Web.Framework.Mvc.Filters;

/// <summary>
/// Sets the named bool action argument to whether the posted form holds the given key
/// </summary>
public class ParameterBasedOnFormNameAttribute : ActionFilterAttribute
{
    private readonly string _formKeyName;
    private readonly string _actionParameterName;

    public ParameterBasedOnFormNameAttribute(string formKeyName, string actionParameterName)
    {
        _formKeyName = formKeyName;
        _actionParameterName = actionParameterName;
    }

    public override void OnActionExecuting(ActionExecutingContext context)
    {
        var request = context.HttpContext.Request;
        context.ActionArguments[_actionParameterName] =
            request.HasFormContentType && request.Form.ContainsKey(_formKeyName);
    }
}
