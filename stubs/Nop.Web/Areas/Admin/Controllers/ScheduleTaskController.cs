// Stand-in for nopCommerce 4.70's store program admin schedule task page: the task list and "run now".
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Messages;
using Nop.Services.ScheduleTasks;

namespace Nop.Web.Areas.Admin.Controllers;

public class ScheduleTaskController : BaseAdminController
{
    private readonly IScheduleTaskService _scheduleTaskService;
    private readonly IScheduleTaskRunner _taskRunner;
    private readonly INotificationService _notificationService;

    public ScheduleTaskController(IScheduleTaskService scheduleTaskService, IScheduleTaskRunner taskRunner, INotificationService notificationService)
    {
        _scheduleTaskService = scheduleTaskService;
        _taskRunner = taskRunner;
        _notificationService = notificationService;
    }

    public async Task<IActionResult> List()
    {
        return View(await _scheduleTaskService.GetAllTasksAsync(true));
    }

    /// <summary>Runs a task now, found by its id or by its type name</summary>
    [HttpPost]
    public async Task<IActionResult> RunNow(int id = 0, string type = null)
    {
        // The look-up by type name belongs to this stub only; nopCommerce's RunNow takes only the
        // task id.
        var task = id > 0 ? await _scheduleTaskService.GetTaskByIdAsync(id) : await _scheduleTaskService.GetTaskByTypeAsync(type);
        if (task == null)
        {
            _notificationService.ErrorNotification("Schedule task is not found");
            return RedirectToAction("List");
        }

        try
        {
            await _taskRunner.ExecuteAsync(task, true, true, false);
            _notificationService.SuccessNotification($"The task {task.Name} has been run");
        }
        catch (Exception exception)
        {
            _notificationService.ErrorNotification(exception.Message);
        }

        return RedirectToAction("List");
    }
}
