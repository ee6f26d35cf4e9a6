/*
 * Pages HalkBankOrderModel items through the inherited paged-list data and count fields.
 */
using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.BankOrder;

public record HalkBankOrderListModel : BasePagedListModel<HalkBankOrderModel>;
