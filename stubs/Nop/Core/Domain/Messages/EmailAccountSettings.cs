// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Messages.EmailAccountSettings.
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Messages;

public class EmailAccountSettings : ISettings
{
    public int DefaultEmailAccountId { get; set; }
}
