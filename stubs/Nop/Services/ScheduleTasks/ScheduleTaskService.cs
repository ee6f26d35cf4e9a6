// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks.ScheduleTaskService, keeping the tasks in memory.
using Nop.Core.Domain.ScheduleTasks;

namespace Nop.Services.ScheduleTasks;

public class ScheduleTaskService : IScheduleTaskService
{
    private readonly List<ScheduleTask> _tasks = new();
    private readonly object _lock = new();

    public Task<ScheduleTask> GetTaskByIdAsync(int taskId)
    {
        lock (_lock)
            return Task.FromResult(_tasks.FirstOrDefault(t => t.Id == taskId));
    }

    public Task<ScheduleTask> GetTaskByTypeAsync(string type)
    {
        if (string.IsNullOrWhiteSpace(type))
            return Task.FromResult<ScheduleTask>(null);
        lock (_lock)
            return Task.FromResult(_tasks.FirstOrDefault(t => string.Equals(t.Type, type.Trim(), StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>Enabled tasks, or every task when showHidden</summary>
    public Task<IList<ScheduleTask>> GetAllTasksAsync(bool showHidden = false)
    {
        lock (_lock)
            return Task.FromResult<IList<ScheduleTask>>(_tasks.Where(t => showHidden || t.Enabled).OrderByDescending(t => t.Seconds).ToList());
    }

    public Task InsertTaskAsync(ScheduleTask task)
    {
        ArgumentNullException.ThrowIfNull(task);
        if (task.Enabled && !task.LastEnabledUtc.HasValue)
            task.LastEnabledUtc = DateTime.UtcNow;
        lock (_lock)
        {
            task.Id = _tasks.Count == 0 ? 1 : _tasks.Max(t => t.Id) + 1;
            _tasks.Add(task);
        }
        return Task.CompletedTask;
    }

    public Task UpdateTaskAsync(ScheduleTask task)
    {
        ArgumentNullException.ThrowIfNull(task);
        lock (_lock)
        {
            var index = _tasks.FindIndex(t => t.Id == task.Id);
            if (index >= 0)
                _tasks[index] = task;
        }
        return Task.CompletedTask;
    }

    public Task DeleteTaskAsync(ScheduleTask task)
    {
        ArgumentNullException.ThrowIfNull(task);
        lock (_lock)
            _tasks.RemoveAll(t => t.Id == task.Id);
        return Task.CompletedTask;
    }
}
