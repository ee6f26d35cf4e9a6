/*
 * Carries one bank payment attempt to the admin grid as a record based on BaseNopEntityModel,
 * which supplies the row Id. Members marked with NopResourceDisplayName take their labels from the
 * plug-in's locale resources, and the rest have no label. CustomerName and StatusName have no
 * member of the same name on HalkBankPosOrder, so they cannot be copied straight across from it.
 */
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.BankOrder;

/// <summary>
/// One row of the bank payment record grid
/// </summary>
public record HalkBankOrderModel : BaseNopEntityModel
{
    public int CustomerId { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.Email")]
    public string Email { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.CustomerName")]
    public string CustomerName { get; set; }

    public string Hash { get; set; }

    public string BankRequest { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.BankResponse")]
    public string BankResponse { get; set; }

    public int Installment { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.OrderNumber")]
    public Guid OrderNumber { get; set; }

    public int StatusId { get; set; }

    public string StatusName { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.TotalAmount")]
    public decimal TotalAmount { get; set; }

    public string BankErrorMessage { get; set; }

    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.BankOrder.Field.PaidDate")]
    public DateTime? PaidDate { get; set; }
}
