// Stand-in for nopCommerce 4.70: Nop.Services.Messages.QueuedEmailService, keeping the mail queue in memory and writing each mail to the console.
using Nop.Core.Domain.Messages;

namespace Nop.Services.Messages;

public class QueuedEmailService : IQueuedEmailService
{
    private readonly List<QueuedEmail> _emails = new();
    private readonly object _lock = new();

    public Task InsertQueuedEmailAsync(QueuedEmail queuedEmail)
    {
        ArgumentNullException.ThrowIfNull(queuedEmail);
        lock (_lock)
        {
            queuedEmail.Id = _emails.Count == 0 ? 1 : _emails.Max(e => e.Id) + 1;
            _emails.Add(queuedEmail);
        }
        Console.WriteLine($"Queued email {queuedEmail.Id}: from {queuedEmail.From} to {queuedEmail.To} <{queuedEmail.ToName}>: {queuedEmail.Subject}");
        return Task.CompletedTask;
    }

    public Task<QueuedEmail> GetQueuedEmailByIdAsync(int queuedEmailId)
    {
        lock (_lock)
            return Task.FromResult(_emails.FirstOrDefault(e => e.Id == queuedEmailId));
    }

    public Task<IList<QueuedEmail>> GetAllQueuedEmailsAsync()
    {
        lock (_lock)
            return Task.FromResult<IList<QueuedEmail>>(_emails.ToList());
    }
}
