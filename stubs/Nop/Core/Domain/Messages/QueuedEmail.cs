// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Messages' EmailAccount, EmailAccountSettings, QueuedEmail and QueuedEmailPriority.
using Nop.Core.Configuration;

namespace Nop.Core.Domain.Messages;

public class EmailAccount : BaseEntity
{
    public string Email { get; set; }
    public string DisplayName { get; set; }
}

public class EmailAccountSettings : ISettings
{
    public int DefaultEmailAccountId { get; set; }
}

public class QueuedEmail : BaseEntity
{
    public QueuedEmailPriority Priority { get; set; }
    public string From { get; set; }
    public string FromName { get; set; }
    public string To { get; set; }
    public string ToName { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public int EmailAccountId { get; set; }
}

public enum QueuedEmailPriority
{
    Low = 0,
    High = 5
}
