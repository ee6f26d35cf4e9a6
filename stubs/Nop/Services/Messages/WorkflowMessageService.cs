// Stand-in for nopCommerce 4.70: Nop.Services.Messages.WorkflowMessageService, queuing plain order mails from the default account.
using Nop.Core;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Orders;
using Nop.Services.Configuration;
using Nop.Services.Customers;

namespace Nop.Services.Messages;

public class WorkflowMessageService : IWorkflowMessageService
{
    private readonly IQueuedEmailService _queuedEmailService;
    private readonly IEmailAccountService _emailAccountService;
    private readonly ISettingService _settingService;
    private readonly ICustomerService _customerService;
    private readonly IStoreContext _storeContext;

    public WorkflowMessageService(IQueuedEmailService queuedEmailService, IEmailAccountService emailAccountService,
        ISettingService settingService, ICustomerService customerService, IStoreContext storeContext)
    {
        _queuedEmailService = queuedEmailService;
        _emailAccountService = emailAccountService;
        _settingService = settingService;
        _customerService = customerService;
        _storeContext = storeContext;
    }

    private async Task<IList<int>> QueueAsync(Order order, bool toStoreOwner, string subject, string text)
    {
        ArgumentNullException.ThrowIfNull(order);
        var emailAccountId = (await _settingService.LoadSettingAsync<EmailAccountSettings>()).DefaultEmailAccountId;
        var emailAccount = await _emailAccountService.GetEmailAccountByIdAsync(emailAccountId);
        var store = await _storeContext.GetCurrentStoreAsync();
        var customer = await _customerService.GetCustomerByIdAsync(order.CustomerId);

        var email = new QueuedEmail
        {
            Priority = QueuedEmailPriority.High,
            From = emailAccount.Email,
            FromName = emailAccount.DisplayName,
            To = toStoreOwner ? emailAccount.Email : customer?.Email,
            ToName = toStoreOwner ? emailAccount.DisplayName : await _customerService.GetCustomerFullNameAsync(customer),
            Subject = $"{store.Name}. {subject}",
            Body = $"<p><a href=\"{store.Url}\">{store.Name}</a></p><p>{text}</p>",
            CreatedOnUtc = DateTime.UtcNow,
            EmailAccountId = emailAccount.Id
        };
        await _queuedEmailService.InsertQueuedEmailAsync(email);
        return new List<int> { email.Id };
    }

    public Task<IList<int>> SendOrderPaidCustomerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, false, $"Order #{order?.CustomOrderNumber} paid", $"Your order #{order?.CustomOrderNumber} has been paid. Total: {order?.OrderTotal:0.00}");

    public Task<IList<int>> SendOrderPaidStoreOwnerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, true, $"Order #{order?.CustomOrderNumber} paid", $"Order #{order?.CustomOrderNumber} has just been paid. Total: {order?.OrderTotal:0.00}");

    public Task<IList<int>> SendOrderCancelledCustomerNotificationAsync(Order order, int languageId) =>
        QueueAsync(order, false, $"Order #{order?.CustomOrderNumber} cancelled", $"Your order #{order?.CustomOrderNumber} has been cancelled.");
}
