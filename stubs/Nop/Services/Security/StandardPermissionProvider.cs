// Stand-in for nopCommerce 4.70: Nop.Services.Security.StandardPermissionProvider (the permissions the plug-in checks).
using Nop.Core.Domain.Security;

namespace Nop.Services.Security;

public static class StandardPermissionProvider
{
    public static readonly PermissionRecord ManagePaymentMethods = new() { Name = "Admin area. Manage Payment Methods", SystemName = "ManagePaymentMethods", Category = "Configuration" };

    public static readonly PermissionRecord ManagePlugins = new() { Name = "Admin area. Manage Plugins", SystemName = "ManagePlugins", Category = "Configuration" };
}
