// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks.ScheduleTaskRunner.
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.ScheduleTasks;
using Nop.Services.Logging;

namespace Nop.Services.ScheduleTasks;

public class ScheduleTaskRunner : IScheduleTaskRunner
{
    private readonly IServiceProvider _serviceProvider;
    private readonly IScheduleTaskService _scheduleTaskService;
    private readonly ILogger _logger;

    public ScheduleTaskRunner(IServiceProvider serviceProvider, IScheduleTaskService scheduleTaskService, ILogger logger)
    {
        _serviceProvider = serviceProvider;
        _scheduleTaskService = scheduleTaskService;
        _logger = logger;
    }

    private static Type FindType(string typeName) =>
        Type.GetType(typeName)
        ?? AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(typeName))
            .FirstOrDefault(t => t != null);

    public async Task ExecuteAsync(ScheduleTask task, bool forceRun = false, bool throwException = false, bool ensureRunOncePerPeriod = true)
    {
        ArgumentNullException.ThrowIfNull(task);
        if (!task.Enabled && !forceRun)
            return;
        if (ensureRunOncePerPeriod && task.LastStartUtc.HasValue
            && (DateTime.UtcNow - task.LastStartUtc.Value).TotalSeconds < task.Seconds)
            return;

        try
        {
            var type = FindType(task.Type)
                ?? throw new InvalidOperationException($"Schedule task type {task.Type} is not found");
            if (ActivatorUtilities.CreateInstance(_serviceProvider, type) is not IScheduleTask instance)
                throw new InvalidOperationException($"{task.Type} is not a schedule task");

            task.LastStartUtc = DateTime.UtcNow;
            await _scheduleTaskService.UpdateTaskAsync(task);
            await instance.ExecuteAsync();
            task.LastEndUtc = task.LastSuccessUtc = DateTime.UtcNow;
            await _scheduleTaskService.UpdateTaskAsync(task);
        }
        catch (Exception exception)
        {
            task.LastEndUtc = DateTime.UtcNow;
            if (task.StopOnError)
                task.Enabled = false;
            await _scheduleTaskService.UpdateTaskAsync(task);
            await _logger.ErrorAsync($"Error while running the '{task.Name}' schedule task. {exception.Message}", exception);
            if (throwException)
                throw;
        }
    }
}
