/*
 * Holds the customer email and order number an admin enters to filter the bank payment grid. Each
 * label is read from the locale resources under the key its attribute gives.
 */
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.BankOrder;

/// <summary>
/// Search filters of the bank payment record grid
/// </summary>
public record HalkBankOrderSearchModel : BaseSearchModel
{
    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.SearchCustomerEmail")]
    public string SearchCustomerEmail { get; set; }

    /// <summary>
    /// This filter is free text, while HalkBankPosOrder stores OrderNumber as a Guid.
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.SearchOrderNumber")]
    public string SearchOrderNumber { get; set; }
}
