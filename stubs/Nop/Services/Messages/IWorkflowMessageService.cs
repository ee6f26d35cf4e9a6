// Stand-in for nopCommerce 4.70: Nop.Services.Messages.IWorkflowMessageService (the order mails the plug-in sends).
using Nop.Core.Domain.Orders;

namespace Nop.Services.Messages;

public interface IWorkflowMessageService
{
    /// <summary>Queues the "order paid" mail to the customer; returns the queued mail ids</summary>
    Task<IList<int>> SendOrderPaidCustomerNotificationAsync(Order order, int languageId);

    /// <summary>Queues the "order paid" mail to the store owner; returns the queued mail ids</summary>
    Task<IList<int>> SendOrderPaidStoreOwnerNotificationAsync(Order order, int languageId);

    /// <summary>Queues the "order cancelled" mail to the customer; returns the queued mail ids</summary>
    Task<IList<int>> SendOrderCancelledCustomerNotificationAsync(Order order, int languageId);
}
