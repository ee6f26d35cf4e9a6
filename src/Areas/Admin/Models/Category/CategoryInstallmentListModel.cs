/*
 * Pages CategoryInstallmentModel items through the inherited paged-list data and count fields.
 */
using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Category;

public record CategoryInstallmentListModel : BasePagedListModel<CategoryInstallmentModel>;
