// Stand-in for nopCommerce 4.70: Nop.Core.Domain.ScheduleTasks.ScheduleTask.
namespace Nop.Core.Domain.ScheduleTasks;

public class ScheduleTask : BaseEntity
{
    public string Name { get; set; }
    /// <summary>Run period in seconds</summary>
    public int Seconds { get; set; }
    /// <summary>Type name of the IScheduleTask class</summary>
    public string Type { get; set; }
    public bool Enabled { get; set; }
    public bool StopOnError { get; set; }
    public DateTime? LastEnabledUtc { get; set; }
    public DateTime? LastStartUtc { get; set; }
    public DateTime? LastEndUtc { get; set; }
    public DateTime? LastSuccessUtc { get; set; }
}
