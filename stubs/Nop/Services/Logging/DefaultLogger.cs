// Stand-in for nopCommerce 4.70: Nop.Services.Logging.DefaultLogger, keeping the log in memory and writing it to the console.
using Nop.Core;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Logging;

namespace Nop.Services.Logging;

public class DefaultLogger : ILogger
{
    private readonly IWebHelper _webHelper;
    private readonly List<Log> _logs = new();
    private readonly object _lock = new();

    public DefaultLogger(IWebHelper webHelper)
    {
        _webHelper = webHelper;
    }

    public Task<Log> InsertLogAsync(LogLevel logLevel, string shortMessage, string fullMessage = "", Customer customer = null)
    {
        var log = new Log
        {
            LogLevel = logLevel,
            ShortMessage = shortMessage,
            FullMessage = fullMessage,
            IpAddress = _webHelper.GetCurrentIpAddress(),
            CustomerId = customer?.Id,
            PageUrl = _webHelper.GetThisPageUrl(true),
            CreatedOnUtc = DateTime.UtcNow
        };
        lock (_lock)
        {
            log.Id = _logs.Count + 1;
            _logs.Add(log);
        }
        Console.WriteLine($"Log {log.Id} [{logLevel}] {shortMessage}{(string.IsNullOrEmpty(fullMessage) ? "" : " | " + fullMessage)}");
        return Task.FromResult(log);
    }

    public Task InformationAsync(string message, Exception exception = null, Customer customer = null) =>
        InsertLogAsync(LogLevel.Information, message, exception?.ToString() ?? string.Empty, customer);

    public Task ErrorAsync(string message, Exception exception = null, Customer customer = null) =>
        InsertLogAsync(LogLevel.Error, message, exception?.ToString() ?? string.Empty, customer);

    public void Information(string message, Exception exception = null, Customer customer = null) =>
        InformationAsync(message, exception, customer).GetAwaiter().GetResult();

    public void Error(string message, Exception exception = null, Customer customer = null) =>
        ErrorAsync(message, exception, customer).GetAwaiter().GetResult();

    public Task<IList<Log>> GetAllLogsAsync()
    {
        lock (_lock)
            return Task.FromResult<IList<Log>>(_logs.OrderByDescending(l => l.Id).ToList());
    }
}
