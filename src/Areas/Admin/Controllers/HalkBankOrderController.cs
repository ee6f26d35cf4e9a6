/*
 * Shows admins a searchable, paged grid of bank payment order records. The grid endpoint turns the
 * typed order number into an order GUID where possible and passes it, with the customer email, to
 * the order service, which does the paging. Each returned row is then filled in with the
 * customer's full name and a status name read from OrderStatus. The ManagePlugins permission
 * guards both the page and the data endpoint, and Index only redirects to the list.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Nop.Core.Domain.Orders;
using Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.BankOrder;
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
    public class HalkBankOrderController: BaseAdminController
    {
        private readonly IHalkBankOrderService _bankOrderService;
        private readonly IPermissionService _permissionService;
        private readonly ICustomerService _customerService;
        private readonly IOrderService _orderService;

        public HalkBankOrderController(IHalkBankOrderService bankOrderService, IPermissionService permissionService, ICustomerService customerService, IOrderService orderService)
        {
            _bankOrderService = bankOrderService;
            _permissionService = permissionService;
            _customerService = customerService;
            _orderService = orderService;
        }

        public IActionResult Index()
        {
            return RedirectToAction("List");
        }

        public async Task<IActionResult> ListAsync()
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            var model = new HalkBankOrderSearchModel();
            model.SetGridPageSize();
            return View(model);
        }

        [HttpPost]
        public async Task<IActionResult> BankOrderListAsync(HalkBankOrderSearchModel searchModel)
        {
            if (!await _permissionService.AuthorizeAsync(StandardPermissionProvider.ManagePlugins))
                return AccessDeniedView();

            // Stays empty when no order number is entered, and is passed as the GUID filter as it
            // stands.
            var orderGuid = string.Empty;
            if (!string.IsNullOrEmpty(searchModel.SearchOrderNumber))
            {
                // If no order matches the number, the number itself is the filter, which matches
                // no record unless it is a record's order GUID.
                var order = await _orderService.GetOrderByCustomOrderNumberAsync(searchModel.SearchOrderNumber);
                orderGuid = order?.OrderGuid.ToString() ?? searchModel.SearchOrderNumber;
            }

            // The search model counts pages from 1 while the service takes a zero-based index, so
            // page 1 is sent as index 0.
            var bankOrders = await _bankOrderService.GetBankOrderPageList(searchModel.SearchCustomerEmail, orderGuid,
                searchModel.Page - 1,
                searchModel.PageSize);

            var model = await new HalkBankOrderListModel().PrepareToGridAsync(searchModel, bankOrders, () =>
            {
                // Rows are built one after another, each with two awaited customer lookups, so a
                // page of 10 rows makes 20 customer service calls.
                return bankOrders.SelectAwait(async bankOrder => new HalkBankOrderModel
                {
                    Id = bankOrder.Id,
                    CustomerId = bankOrder.CustomerId,
                    Email = bankOrder.Email,
                    CustomerName = await _customerService.GetCustomerFullNameAsync(
                        await _customerService.GetCustomerByIdAsync(bankOrder.CustomerId)),
                    Hash = bankOrder.Hash,
                    BankRequest = bankOrder.BankRequest,
                    BankResponse = bankOrder.BankResponse,
                    Installment = bankOrder.Installment,
                    OrderNumber = bankOrder.OrderNumber,
                    StatusId = bankOrder.StatusId,
                    StatusName = Enum.GetName(typeof(OrderStatus), bankOrder.StatusId),
                    TotalAmount = bankOrder.TotalAmount,
                    BankErrorMessage = bankOrder.BankErrorMessage,
                    PaidDate = bankOrder.PaidDate
                });
            });

            return Json(model);
        }
    }


}
