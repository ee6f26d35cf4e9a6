// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Controllers.FormValueRequiredAttribute, action selection by a posted button.
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Routing;

namespace Nop.Web.Framework.Controllers;

/// <summary>
/// Selects the action only when the posted form holds a key with one of the given names
/// </summary>
public class FormValueRequiredAttribute : ActionMethodSelectorAttribute
{
    private readonly string[] _submitButtonNames;

    public FormValueRequiredAttribute(params string[] submitButtonNames)
    {
        _submitButtonNames = submitButtonNames;
    }

    public override bool IsValidForRequest(RouteContext routeContext, ActionDescriptor action)
    {
        var request = routeContext.HttpContext.Request;
        if (!request.HasFormContentType)
            return false;

        return _submitButtonNames.Any(name => request.Form.ContainsKey(name));
    }
}
