// Stand-in for nopCommerce 4.70: Nop.Services.Messages.NotifyType and NotifyData, a notification waiting for the next page.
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
    /// <summary>Whether the page must HTML-encode the message</summary>
    public bool Encode { get; set; }
}
