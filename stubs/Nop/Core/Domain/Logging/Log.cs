// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Logging's Log (a log entry) and LogLevel.
namespace Nop.Core.Domain.Logging;

public class Log : BaseEntity
{
    public LogLevel LogLevel { get; set; }
    public string ShortMessage { get; set; }
    public string FullMessage { get; set; }
    public int? CustomerId { get; set; }
    public DateTime CreatedOnUtc { get; set; }
}

public enum LogLevel
{
    Information = 20,
    Warning = 30,
    Error = 40
}
