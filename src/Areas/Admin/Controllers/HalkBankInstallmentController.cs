/*
 * Lets admins list, create, edit and delete installment records, each holding an installment count
 * and a rate. Every action first checks the ManagePlugins permission and shows the access-denied
 * view without it. The grid endpoint loads every installment from the order service, then pages
 * and projects the list in memory. Create and edit both write through the same service, then
 * redirect to the list, or back to the edit page when the save-and-continue button posted the
 * form.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Installment;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Customers;
using Nop.Services.Orders;
using Nop.Services.Security;
using Nop.Web.Framework.Mvc.Filters;
using Nop.Web.Areas.Admin.Controllers;
using Nop.Web.Framework.Controllers;
using Nop.Web.Framework.Models.Extensions;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Controllers
{
    public class HalkBankInstallmentController : BaseAdminController 
    {
        /// <summary>
        /// Installment storage is reached through the bank order service; this controller uses only
        /// its installment methods.
        /// </summary>
        private readonly IHalkBankOrderService _bankOrderService;
        private readonly IPermissionService _permissionService;

        public HalkBankInstallmentController(IHalkBankOrderService bankOrderService, IPermissionService permissionService)
        {
            _bankOrderService = bankOrderService;
            _permissionService = permissionService;
        }

        public async Task<IActionResult> ListAsync()
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            var model = new InstallmentSearchModel();
            // Sets the grid's page size on the search model before the view renders it; the grid
            // posts this model back to InstallmentGridListAsync.
            model.SetGridPageSize();
            return View(model);
        }

        [HttpPost]
        public async Task<IActionResult> InstallmentGridListAsync(InstallmentSearchModel searchModel)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            //get installments
            var allInstallments = await _bankOrderService.GetInstallmentList();
            // Paging happens after the full list is loaded, with the page and size taken from the
            // search model: with 25 installments, page 3 and size 10 gives rows 21 to 25.
            var installments = allInstallments.ToPagedList(searchModel);

            //prepare list model
            var model = new InstallmentListModel().PrepareToGrid(searchModel, installments, () =>
            {
                // Only the current page's entities are projected, and the Id is carried so each
                // grid row can point to its edit and delete actions.
                return installments.Select(installment => new InstallmentModel
                {
                    Installment = installment.Installment, 
                    Rate = installment.Rate, 
                    Id = installment.Id
                });
            });

            return Json(model);
        }

        public async Task<IActionResult> CreateAsync()
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            var model = new InstallmentModel();
            return View(model);
        }

        /// <summary>
        /// The attribute sets continueEditing to true when the posted form contains a field named
        /// "save-continue", so the same action serves both save buttons.
        /// </summary>
        [HttpPost, ParameterBasedOnFormName("save-continue", "continueEditing")]
        public async Task<IActionResult> CreateAsync(InstallmentModel model, bool continueEditing)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            if (ModelState.IsValid)
            {
                var installment = new HalkBankInstallment
                {
                    Installment = model.Installment, 
                    Rate = model.Rate
                };

                // The redirect to Edit below reads installment.Id after this call, so it relies on
                // the insert filling in the new record's id.
                await _bankOrderService.InsertInstallment(installment);
                if (!continueEditing)
                    return RedirectToAction("List");

                return RedirectToAction("Edit", new { id = installment.Id });
            }

            // Invalid input redisplays the form with the entered values and the validation errors,
            // and nothing is saved.
            return View(model);
        }

        public async Task<IActionResult> EditAsync(int id)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            var installment = await _bankOrderService.GetInstallmentById(id);
            // An unknown id goes back to the list quietly instead of showing an error page.
            if (installment == null)
                return RedirectToAction("List");
            var model = new InstallmentModel
            {
                Id = installment.Id,
                Installment = installment.Installment, 
                Rate = installment.Rate
            };
            return View(model);
        }

        [HttpPost, ParameterBasedOnFormName("save-continue", "continueEditing")]
        public async Task<IActionResult> EditAsync(InstallmentModel model, bool continueEditing)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            // The record is loaded before validation, so a missing record leads to the list even
            // when the posted input is invalid.
            var installment = await _bankOrderService.GetInstallmentById(model.Id);
            if (installment == null)
                return RedirectToAction("List");
            if (ModelState.IsValid)
            {
                // Only the count and rate are copied from the form; the id and any other stored
                // values come from the loaded entity.
                installment.Installment = model.Installment;
                installment.Rate = model.Rate;
                await _bankOrderService.UpdateInstallment(installment);

                if (!continueEditing)
                    return RedirectToAction("List");

                return RedirectToAction("Edit", new { id = model.Id });
            }

            return View(model);
        }

        /// <summary>
        /// Deletion takes a POST with the antiforgery token, and an unknown id just returns to the
        /// list without an error.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteAsync(int id)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            var ratio = await _bankOrderService.GetInstallmentById(id);
            if (ratio != null)
                await _bankOrderService.DeleteInstallment(ratio);

            return RedirectToAction("List");
        }
    }
}
