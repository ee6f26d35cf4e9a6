// Stand-in for nopCommerce 4.70's store program admin queued e-mail list.
using Microsoft.AspNetCore.Mvc;
using Nop.Services.Messages;

namespace Nop.Web.Areas.Admin.Controllers;

public class QueuedEmailController : BaseAdminController
{
    private readonly IQueuedEmailService _queuedEmailService;

    public QueuedEmailController(IQueuedEmailService queuedEmailService)
    {
        _queuedEmailService = queuedEmailService;
    }

    /// <summary>
    /// Unlike nopCommerce's list, this has no search filters or paging.
    /// </summary>
    public async Task<IActionResult> List()
    {
        return View(await _queuedEmailService.GetAllQueuedEmailsAsync());
    }
}
