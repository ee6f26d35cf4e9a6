// Stand-in for nopCommerce 4.70: Nop.Services.Messages.IQueuedEmailService.
using Nop.Core.Domain.Messages;

namespace Nop.Services.Messages;

public interface IQueuedEmailService
{
    /// <summary>Queues a mail and gives it an id</summary>
    Task InsertQueuedEmailAsync(QueuedEmail queuedEmail);

    Task<QueuedEmail> GetQueuedEmailByIdAsync(int queuedEmailId);

    /// <summary>Every queued mail, oldest first</summary>
    Task<IList<QueuedEmail>> GetAllQueuedEmailsAsync();
}
