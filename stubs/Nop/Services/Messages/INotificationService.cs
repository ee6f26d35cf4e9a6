// Stand-in for nopCommerce 4.70: Nop.Services.Messages.INotificationService.
namespace Nop.Services.Messages;

public interface INotificationService
{
    void Notification(NotifyType type, string message, bool encode = true);

    void SuccessNotification(string message, bool encode = true);

    void WarningNotification(string message, bool encode = true);

    void ErrorNotification(string message, bool encode = true);

    /// <summary>Returns and removes the waiting notifications (what nopCommerce's layout reads from TempData)</summary>
    IList<NotifyData> TakeNotifications();
}
