// Stand-in for nopCommerce 4.70: Nop.Services.Messages' e-mail account, mail queue (in memory, each mail written to the console) and the order mails from the default account.
using Nop.Core;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Orders;
using Nop.Services.Configuration;
using Nop.Services.Customers;

namespace Nop.Services.Messages;

public interface IEmailAccountService
{
    Task<EmailAccount> GetEmailAccountByIdAsync(int emailAccountId);
}

public interface IQueuedEmailService
{
    Task InsertQueuedEmailAsync(QueuedEmail queuedEmail);
    Task<IList<QueuedEmail>> GetAllQueuedEmailsAsync();
}

public interface IWorkflowMessageService
{
    Task<IList<int>> SendOrderPaidCustomerNotificationAsync(Order order, int languageId);
    Task<IList<int>> SendOrderPaidStoreOwnerNotificationAsync(Order order, int languageId);
    Task<IList<int>> SendOrderCancelledCustomerNotificationAsync(Order order, int languageId);
}

public class EmailAccountService : IEmailAccountService
{
    private readonly EmailAccount _account = NopSeedData.EmailAccount();

    /// <summary>
    /// Only the seeded account is found, where nopCommerce reads accounts from its database.
    /// </summary>
    public Task<EmailAccount> GetEmailAccountByIdAsync(int emailAccountId) =>
        Task.FromResult(emailAccountId == _account.Id ? _account : null);
}

public class QueuedEmailService : IQueuedEmailService
{
    private readonly List<QueuedEmail> _emails = new();

    public Task InsertQueuedEmailAsync(QueuedEmail queuedEmail)
    {
        ArgumentNullException.ThrowIfNull(queuedEmail);
        lock (_emails)
        {
            queuedEmail.Id = _emails.Count + 1;
            _emails.Add(queuedEmail);
        }
        // nopCommerce keeps queued mail in its database for a scheduled task to send, while here
        // it stays in memory and is only printed to the console.
        Console.WriteLine($"Queued email {queuedEmail.Id}: from {queuedEmail.From} to {queuedEmail.To} <{queuedEmail.ToName}>: {queuedEmail.Subject}");
        return Task.CompletedTask;
    }

    public Task<IList<QueuedEmail>> GetAllQueuedEmailsAsync()
    {
        lock (_emails)
            return Task.FromResult<IList<QueuedEmail>>(_emails.ToList());
    }
}

public class WorkflowMessageService(IQueuedEmailService queuedEmailService, IEmailAccountService emailAccountService,
    ISettingService settingService, ICustomerService customerService, IStoreContext storeContext) : IWorkflowMessageService
{
    /// <summary>
    /// languageId is ignored, and fixed English text replaces nopCommerce's message templates and
    /// tokens.
    /// </summary>
    private async Task<IList<int>> QueueAsync(Order order, bool toStoreOwner, string subject, string text)
    {
        ArgumentNullException.ThrowIfNull(order);
        var emailAccountId = (await settingService.LoadSettingAsync<EmailAccountSettings>()).DefaultEmailAccountId;
        var emailAccount = await emailAccountService.GetEmailAccountByIdAsync(emailAccountId);
        var store = await storeContext.GetCurrentStoreAsync();
        var customer = await customerService.GetCustomerByIdAsync(order.CustomerId);
        var email = new QueuedEmail
        {
            Priority = QueuedEmailPriority.High,
            From = emailAccount.Email,
            FromName = emailAccount.DisplayName,
            To = toStoreOwner ? emailAccount.Email : customer?.Email,
            ToName = toStoreOwner ? emailAccount.DisplayName : await customerService.GetCustomerFullNameAsync(customer),
            Subject = $"{store.Name}. {subject}",
            Body = $"<p><a href=\"{store.Url}\">{store.Name}</a></p><p>{text}</p>",
            CreatedOnUtc = DateTime.UtcNow,
            EmailAccountId = emailAccount.Id
        };
        await queuedEmailService.InsertQueuedEmailAsync(email);
        return new List<int> { email.Id };
    }

    public Task<IList<int>> SendOrderPaidCustomerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, false, $"Order #{order?.CustomOrderNumber} paid", $"Your order #{order?.CustomOrderNumber} has been paid. Total: {order?.OrderTotal:0.00}");

    public Task<IList<int>> SendOrderPaidStoreOwnerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, true, $"Order #{order?.CustomOrderNumber} paid", $"Order #{order?.CustomOrderNumber} has just been paid. Total: {order?.OrderTotal:0.00}");

    public Task<IList<int>> SendOrderCancelledCustomerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, false, $"Order #{order?.CustomOrderNumber} cancelled", $"Your order #{order?.CustomOrderNumber} has been cancelled.");
}
