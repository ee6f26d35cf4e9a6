// Stand-in for nopCommerce 4.70: Nop.Services.Events.IConsumer, a handler of a published event.
namespace Nop.Services.Events;

public interface IConsumer<T>
{
    Task HandleEventAsync(T eventMessage);
}
