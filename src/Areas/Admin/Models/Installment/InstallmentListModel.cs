using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Installment;

/// <summary>
/// Represents an installment list model
/// </summary>
public record InstallmentListModel : BasePagedListModel<InstallmentModel>
{
}
