// Stand-in for nopCommerce 4.70's store program admin plug-in list actions: install and uninstall a plug-in.
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Messages;
using Nop.Services.Plugins;
using Nop.Web.Infrastructure;

namespace Nop.Web.Areas.Admin.Controllers;

public class PluginController : BaseAdminController
{
    private readonly IEnumerable<PluginDescriptor> _pluginDescriptors;
    private readonly INotificationService _notificationService;

    public PluginController(IEnumerable<PluginDescriptor> pluginDescriptors, INotificationService notificationService)
    {
        _pluginDescriptors = pluginDescriptors;
        _notificationService = notificationService;
    }

    private async Task<IActionResult> RunAsync(string systemName, Func<IServiceProvider, PluginDescriptor, Task> action, string done)
    {
        var descriptor = _pluginDescriptors.FirstOrDefault(d => string.Equals(d.SystemName, systemName, StringComparison.OrdinalIgnoreCase));
        if (descriptor == null)
            _notificationService.ErrorNotification($"Plugin {systemName} is not found");
        else
        {
            try
            {
                await action(HttpContext.RequestServices, descriptor);
                _notificationService.SuccessNotification($"The plugin {descriptor.FriendlyName} has been {done}");
            }
            catch (Exception exception)
            {
                _notificationService.ErrorNotification(exception.Message);
            }
        }

        return RedirectToAction("Index", "Home", new { area = "Admin" });
    }

    /// <summary>
    /// Install and uninstall run at once and then return to the admin start page. nopCommerce only
    /// marks the plug-in at this point and applies the change when the application restarts.
    /// </summary>
    [HttpPost]
    public Task<IActionResult> Install(string systemName) => RunAsync(systemName, PluginLoader.InstallPluginAsync, "installed");

    [HttpPost]
    public Task<IActionResult> Uninstall(string systemName) => RunAsync(systemName, PluginLoader.UninstallPluginAsync, "uninstalled");
}
