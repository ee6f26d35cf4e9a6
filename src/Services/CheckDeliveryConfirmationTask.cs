/*
 * Scheduled task that hands each run from the nopCommerce scheduler to ControlManager's licence
 * check, keeping no state of its own.
 */
using System.Threading.Tasks;
using Nop.Services.ScheduleTasks;

namespace Nop.Plugin.Payments.HalkBankPos.Services;

public class CheckDeliveryConfirmationTask:IScheduleTask
{
    private readonly ControlManager _controlManager;

    public CheckDeliveryConfirmationTask(ControlManager controlManager)
    {
        _controlManager = controlManager;
    }

    public Task ExecuteAsync()
    {
        return _controlManager.CheckDeliveryPaymentAsync();
    }
}
