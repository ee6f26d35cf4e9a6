// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Messages.QueuedEmailPriority.
namespace Nop.Core.Domain.Messages;

public enum QueuedEmailPriority
{
    Low = 0,
    High = 5
}
