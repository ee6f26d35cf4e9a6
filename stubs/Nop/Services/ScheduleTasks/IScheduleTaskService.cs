// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks.IScheduleTaskService.
using Nop.Core.Domain.ScheduleTasks;

namespace Nop.Services.ScheduleTasks;

public interface IScheduleTaskService
{
    Task<ScheduleTask> GetTaskByIdAsync(int taskId);

    /// <summary>The task with this type name, or null</summary>
    Task<ScheduleTask> GetTaskByTypeAsync(string type);

    Task<IList<ScheduleTask>> GetAllTasksAsync(bool showHidden = false);

    Task InsertTaskAsync(ScheduleTask task);

    Task UpdateTaskAsync(ScheduleTask task);

    Task DeleteTaskAsync(ScheduleTask task);
}
