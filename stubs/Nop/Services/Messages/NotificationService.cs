// Stand-in for nopCommerce 4.70: Nop.Services.Messages.NotificationService, keeping the messages in the session for the next page.
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;

namespace Nop.Services.Messages;

public class NotificationService : INotificationService
{
    public const string SessionKey = "nop.notifications";

    private readonly IHttpContextAccessor _httpContextAccessor;
    // used when there is no request (and so no session)
    private readonly List<NotifyData> _withoutSession = new();
    private readonly object _lock = new();

    public NotificationService(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    private ISession Session => _httpContextAccessor?.HttpContext?.Features.Get<ISessionFeature>()?.Session;

    public void Notification(NotifyType type, string message, bool encode = true)
    {
        var data = new NotifyData { Type = type, Message = message, Encode = encode };
        var session = Session;
        if (session == null)
        {
            lock (_lock)
                _withoutSession.Add(data);
            return;
        }
        var list = Read(session);
        list.Add(data);
        session.SetString(SessionKey, JsonConvert.SerializeObject(list));
    }

    public void SuccessNotification(string message, bool encode = true) => Notification(NotifyType.Success, message, encode);

    public void WarningNotification(string message, bool encode = true) => Notification(NotifyType.Warning, message, encode);

    public void ErrorNotification(string message, bool encode = true) => Notification(NotifyType.Error, message, encode);

    public IList<NotifyData> TakeNotifications()
    {
        var session = Session;
        if (session == null)
        {
            lock (_lock)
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

    private static List<NotifyData> Read(ISession session)
    {
        var json = session.GetString(SessionKey);
        return string.IsNullOrEmpty(json) ? new List<NotifyData>() : JsonConvert.DeserializeObject<List<NotifyData>>(json);
    }
}
