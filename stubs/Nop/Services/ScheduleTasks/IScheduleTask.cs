// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks.IScheduleTask, a task the scheduler runs by its type name.
namespace Nop.Services.ScheduleTasks;

public interface IScheduleTask
{
    Task ExecuteAsync();
}
