// Stand-in for nopCommerce 4.70: Nop.Services.Events' IConsumer (a handler of a published event) and IEventPublisher.
using Microsoft.Extensions.DependencyInjection;
using Nop.Services.Logging;

namespace Nop.Services.Events;

public interface IConsumer<T>
{
    Task HandleEventAsync(T eventMessage);
}

public interface IEventPublisher
{
    Task PublishAsync<TEvent>(TEvent @event);
}

public class EventPublisher(IServiceProvider serviceProvider) : IEventPublisher
{
    public async Task PublishAsync<TEvent>(TEvent @event)
    {
        foreach (var consumer in serviceProvider.GetServices<IConsumer<TEvent>>())
        {
            try
            {
                await consumer.HandleEventAsync(@event);
            }
            catch (Exception exception)
            {
                // a failing consumer is logged; the others still run
                if (serviceProvider.GetService<ILogger>() is { } logger)
                    await logger.ErrorAsync(exception.Message, exception);
            }
        }
    }
}
