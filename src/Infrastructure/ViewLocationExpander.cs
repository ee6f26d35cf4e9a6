/*
 * Registered in NopStartup, this expander puts the plugin's own view path ahead of the default
 * search locations. Plugin views are therefore found first, and the defaults stay as a fallback.
 */
using Microsoft.AspNetCore.Mvc.Razor;

namespace Nop.Plugin.Payments.HalkBankPos.Infrastructure;

/// <summary>
/// Represents plugin view location expander
/// </summary>
public class ViewLocationExpander : IViewLocationExpander
{
    /// <summary>
    /// No values are added here, so the chosen locations depend only on area, controller and view
    /// names.
    /// </summary>
    public void PopulateValues(ViewLocationExpanderContext context)
    {
    }

    public IEnumerable<string> ExpandViewLocations(ViewLocationExpanderContext context, IEnumerable<string> viewLocations)
    {
        if (context.AreaName == "Admin")
        {
            viewLocations = new[] { $"/Plugins/Payments.HalkBankPos/Areas/Admin/Views/{context.ControllerName}/{context.ViewName}.cshtml" }.Concat(viewLocations);
        }
        else
        {
            // For example, controller HalkBankPos with view Success resolves first to
            // /Plugins/Payments.HalkBankPos/Views/HalkBankPos/Success.cshtml.
            viewLocations = new[] { $"/Plugins/Payments.HalkBankPos/Views/{context.ControllerName}/{context.ViewName}.cshtml" }.Concat(viewLocations);
        }
        return viewLocations;
    }
}
