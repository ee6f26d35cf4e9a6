// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks' IScheduleTask, IScheduleTaskService (tasks kept in memory) and IScheduleTaskRunner.
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.ScheduleTasks;
using Nop.Services.Logging;

namespace Nop.Services.ScheduleTasks;

public interface IScheduleTask
{
    Task ExecuteAsync();
}

public interface IScheduleTaskService
{
    Task<ScheduleTask> GetTaskByIdAsync(int taskId);
    Task<ScheduleTask> GetTaskByTypeAsync(string type);
    Task<IList<ScheduleTask>> GetAllTasksAsync(bool showHidden = false);
    Task InsertTaskAsync(ScheduleTask task);
    Task UpdateTaskAsync(ScheduleTask task);
}

public interface IScheduleTaskRunner
{
    Task ExecuteAsync(ScheduleTask task, bool forceRun = false, bool throwException = false, bool ensureRunOncePerPeriod = true);
}

public class ScheduleTaskService : IScheduleTaskService
{
    private readonly List<ScheduleTask> _tasks = new();

    public Task<ScheduleTask> GetTaskByIdAsync(int taskId)
    {
        lock (_tasks)
            return Task.FromResult(_tasks.FirstOrDefault(t => t.Id == taskId));
    }

    public Task<ScheduleTask> GetTaskByTypeAsync(string type)
    {
        lock (_tasks)
            return Task.FromResult(string.IsNullOrWhiteSpace(type) ? null
                : _tasks.FirstOrDefault(t => string.Equals(t.Type, type.Trim(), StringComparison.OrdinalIgnoreCase)));
    }

    public Task<IList<ScheduleTask>> GetAllTasksAsync(bool showHidden = false)
    {
        lock (_tasks)
            return Task.FromResult<IList<ScheduleTask>>(_tasks.Where(t => showHidden || t.Enabled).OrderByDescending(t => t.Seconds).ToList());
    }

    public Task InsertTaskAsync(ScheduleTask task) => InMemoryList.InsertAsync(_tasks, task, _tasks);

    public Task UpdateTaskAsync(ScheduleTask task) => InMemoryList.UpdateAsync(_tasks, task, _tasks);
}

public class ScheduleTaskRunner(IServiceProvider serviceProvider, IScheduleTaskService scheduleTaskService, ILogger logger)
    : IScheduleTaskRunner
{
    public async Task ExecuteAsync(ScheduleTask task, bool forceRun = false, bool throwException = false, bool ensureRunOncePerPeriod = true)
    {
        ArgumentNullException.ThrowIfNull(task);
        if (!task.Enabled && !forceRun)
            return;
        if (ensureRunOncePerPeriod && task.LastStartUtc.HasValue && (DateTime.UtcNow - task.LastStartUtc.Value).TotalSeconds < task.Seconds)
            return;

        try
        {
            var type = Type.GetType(task.Type)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(task.Type)).FirstOrDefault(t => t != null)
                ?? throw new InvalidOperationException($"Schedule task type {task.Type} is not found");
            if (ActivatorUtilities.CreateInstance(serviceProvider, type) is not IScheduleTask instance)
                throw new InvalidOperationException($"{task.Type} is not a schedule task");

            task.LastStartUtc = DateTime.UtcNow;
            await scheduleTaskService.UpdateTaskAsync(task);
            await instance.ExecuteAsync();
            task.LastEndUtc = task.LastSuccessUtc = DateTime.UtcNow;
            await scheduleTaskService.UpdateTaskAsync(task);
        }
        catch (Exception exception)
        {
            // On failure this stub only stamps the end time and logs, whereas nopCommerce's runner
            // also sets Enabled to false when the task's StopOnError is set.
            task.LastEndUtc = DateTime.UtcNow;
            await scheduleTaskService.UpdateTaskAsync(task);
            await logger.ErrorAsync($"Error while running the '{task.Name}' schedule task. {exception.Message}", exception);
            if (throwException)
                throw;
        }
    }
}
