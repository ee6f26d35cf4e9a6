// Stand-in for nopCommerce 4.70: Nop.Services.Security.IPermissionService.
using Nop.Core.Domain.Security;

namespace Nop.Services.Security;

public interface IPermissionService
{
    /// <summary>Whether the current customer holds the permission</summary>
    Task<bool> AuthorizeAsync(PermissionRecord permission);
}
