using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Installment;

/// <summary>
/// Halkbank installment search model
/// </summary>
public record InstallmentSearchModel : BaseSearchModel;
