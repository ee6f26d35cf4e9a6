// Stand-in for nopCommerce 4.70: Nop.Services.Events.IEventPublisher.
namespace Nop.Services.Events;

public interface IEventPublisher
{
    /// <summary>Passes the event to every IConsumer of its type among the current services</summary>
    Task PublishAsync<TEvent>(TEvent @event);
}
