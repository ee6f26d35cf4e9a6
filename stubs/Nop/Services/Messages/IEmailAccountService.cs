// Stand-in for nopCommerce 4.70: Nop.Services.Messages.IEmailAccountService.
using Nop.Core.Domain.Messages;

namespace Nop.Services.Messages;

public interface IEmailAccountService
{
    Task<EmailAccount> GetEmailAccountByIdAsync(int emailAccountId);
}
