// Stand-in for nopCommerce 4.70: Nop.Services.Messages.EmailAccountService over the one seeded account.
using Nop.Core.Domain.Messages;

namespace Nop.Services.Messages;

public class EmailAccountService : IEmailAccountService
{
    private readonly List<EmailAccount> _accounts = new() { NopSeedData.EmailAccount() };

    public Task<EmailAccount> GetEmailAccountByIdAsync(int emailAccountId) =>
        Task.FromResult(_accounts.FirstOrDefault(a => a.Id == emailAccountId));
}
