// Stand-in for nopCommerce 4.70: Nop.Services.Logging's ILogger and DefaultLogger, writing the log to the console.
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Logging;

namespace Nop.Services.Logging;

public interface ILogger
{
    Task<Log> InsertLogAsync(LogLevel logLevel, string shortMessage, string fullMessage = "", Customer customer = null);
    Task ErrorAsync(string message, Exception exception = null, Customer customer = null);
}

public class DefaultLogger : ILogger
{
    private int _lastId;

    /// <summary>
    /// Writes to the console with a counter id and no IP address or page URL; nopCommerce stores a
    /// log row that includes them.
    /// </summary>
    public Task<Log> InsertLogAsync(LogLevel logLevel, string shortMessage, string fullMessage = "", Customer customer = null)
    {
        var log = new Log
        {
            Id = Interlocked.Increment(ref _lastId),
            LogLevel = logLevel,
            ShortMessage = shortMessage,
            FullMessage = fullMessage,
            CustomerId = customer?.Id,
            CreatedOnUtc = DateTime.UtcNow
        };
        Console.WriteLine($"Log {log.Id} [{logLevel}] {shortMessage}{(string.IsNullOrEmpty(fullMessage) ? "" : " | " + fullMessage)}");
        return Task.FromResult(log);
    }

    public Task ErrorAsync(string message, Exception exception = null, Customer customer = null) =>
        InsertLogAsync(LogLevel.Error, message, exception?.ToString() ?? string.Empty, customer);
}
