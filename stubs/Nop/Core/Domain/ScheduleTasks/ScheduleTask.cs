// Stand-in for nopCommerce 4.70: Nop.Core.Domain.ScheduleTasks.ScheduleTask.
namespace Nop.Core.Domain.ScheduleTasks;

public class ScheduleTask : BaseEntity
{
    public string Name { get; set; }
    // run period in seconds
    public int Seconds { get; set; }
    // type name of the IScheduleTask class
    public string Type { get; set; }
    public bool Enabled { get; set; }
    public DateTime? LastStartUtc { get; set; }
    public DateTime? LastEndUtc { get; set; }
    public DateTime? LastSuccessUtc { get; set; }
}
