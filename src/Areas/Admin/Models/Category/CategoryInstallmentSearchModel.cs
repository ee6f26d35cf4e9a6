using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Category;

/// <summary>
/// Represents a category installment search model
/// </summary>
public record CategoryInstallmentSearchModel : BaseSearchModel;
