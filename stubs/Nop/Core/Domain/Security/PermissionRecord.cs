// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Security.PermissionRecord.
namespace Nop.Core.Domain.Security;

public class PermissionRecord : BaseEntity
{
    public string SystemName { get; set; }
}
