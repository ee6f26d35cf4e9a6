// Stand-in for nopCommerce 4.70: Nop.Services.Security.PermissionService; the one customer holds every permission unless the program denies them.
using Nop.Core.Domain.Security;

namespace Nop.Services.Security;

public class PermissionService : IPermissionService
{
    /// <summary>Set to false to deny every permission (e.g. to show the access-denied page)</summary>
    public bool GrantAll { get; set; } = true;

    public Task<bool> AuthorizeAsync(PermissionRecord permission) =>
        Task.FromResult(permission != null && GrantAll);
}
