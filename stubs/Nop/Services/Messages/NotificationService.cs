// Stand-in for nopCommerce 4.70: Nop.Services.Messages' INotificationService, keeping the messages in the session for the next page.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;

namespace Nop.Services.Messages;

public enum NotifyType
{
    Success,
    Error,
    Warning
}

public class NotifyData
{
    public NotifyType Type { get; set; }
    public string Message { get; set; }
    public bool Encode { get; set; }
}

public interface INotificationService
{
    void SuccessNotification(string message, bool encode = true);
    void WarningNotification(string message);
    void ErrorNotification(string message);
    // returns and removes the waiting notifications
    IList<NotifyData> TakeNotifications();
}

public class NotificationService(IHttpContextAccessor httpContextAccessor) : INotificationService
{
    private const string SessionKey = "nop.notifications";

    // used when there is no request (and so no session)
    private readonly List<NotifyData> _withoutSession = new();

    private ISession Session => httpContextAccessor?.HttpContext?.Features.Get<ISessionFeature>()?.Session;

    private static List<NotifyData> Read(ISession session)
    {
        var json = session.GetString(SessionKey);
        return string.IsNullOrEmpty(json) ? new List<NotifyData>() : JsonConvert.DeserializeObject<List<NotifyData>>(json);
    }

    private void Notification(NotifyType type, string message, bool encode = true)
    {
        var data = new NotifyData { Type = type, Message = message, Encode = encode };
        if (Session is not { } session)
        {
            lock (_withoutSession)
                _withoutSession.Add(data);
            return;
        }
        // The list is kept as JSON in the session; nopCommerce keeps it in TempData.
        var list = Read(session);
        list.Add(data);
        session.SetString(SessionKey, JsonConvert.SerializeObject(list));
    }

    public void SuccessNotification(string message, bool encode = true) => Notification(NotifyType.Success, message, encode);

    /// <summary>
    /// Warning and error messages are always HTML-encoded here; nopCommerce lets the caller choose
    /// with an encode argument.
    /// </summary>
    public void WarningNotification(string message) => Notification(NotifyType.Warning, message);

    public void ErrorNotification(string message) => Notification(NotifyType.Error, message);

    public IList<NotifyData> TakeNotifications()
    {
        if (Session is not { } session)
        {
            lock (_withoutSession)
            {
                var taken = _withoutSession.ToList();
                _withoutSession.Clear();
                return taken;
            }
        }
        var list = Read(session);
        session.Remove(SessionKey);
        return list;
    }
}
