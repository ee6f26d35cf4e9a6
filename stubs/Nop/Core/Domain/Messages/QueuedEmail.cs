// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Messages.QueuedEmail.
namespace Nop.Core.Domain.Messages;

public class QueuedEmail : BaseEntity
{
    public int PriorityId { get; set; }
    public string From { get; set; }
    public string FromName { get; set; }
    public string To { get; set; }
    public string ToName { get; set; }
    public string Subject { get; set; }
    public string Body { get; set; }
    public DateTime CreatedOnUtc { get; set; }
    public DateTime? SentOnUtc { get; set; }
    public int EmailAccountId { get; set; }

    public QueuedEmailPriority Priority
    {
        get => (QueuedEmailPriority)PriorityId;
        set => PriorityId = (int)value;
    }
}
