// Stand-in for nopCommerce 4.70: Nop.Services.ScheduleTasks.IScheduleTaskRunner.
using Nop.Core.Domain.ScheduleTasks;

namespace Nop.Services.ScheduleTasks;

public interface IScheduleTaskRunner
{
    /// <summary>
    /// Runs the task's IScheduleTask class (found by its type name) and stamps its start, end and success times.
    /// A disabled task runs only when forced; with ensureRunOncePerPeriod a task started less than its period ago is skipped.
    /// </summary>
    Task ExecuteAsync(ScheduleTask task, bool forceRun = false, bool throwException = false, bool ensureRunOncePerPeriod = true);
}
