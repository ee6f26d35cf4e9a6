// Stand-in for nopCommerce 4.70: Nop.Services.Events.EventPublisher.
using Microsoft.Extensions.DependencyInjection;
using Nop.Services.Logging;

namespace Nop.Services.Events;

public class EventPublisher : IEventPublisher
{
    private readonly IServiceProvider _serviceProvider;

    public EventPublisher(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public async Task PublishAsync<TEvent>(TEvent @event)
    {
        foreach (var consumer in _serviceProvider.GetServices<IConsumer<TEvent>>())
        {
            try
            {
                await consumer.HandleEventAsync(@event);
            }
            catch (Exception exception)
            {
                // as nopCommerce does: a failing consumer is logged and the others still run
                var logger = _serviceProvider.GetService<ILogger>();
                if (logger != null)
                    await logger.ErrorAsync(exception.Message, exception);
            }
        }
    }
}
