// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Messages.EmailAccount.
namespace Nop.Core.Domain.Messages;

public class EmailAccount : BaseEntity
{
    public string Email { get; set; }
    public string DisplayName { get; set; }
}
