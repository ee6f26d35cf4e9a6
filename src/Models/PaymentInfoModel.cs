using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Models;

/// <summary>
/// Represents the card form model of the payment step
/// </summary>
public record PaymentInfoModel : BaseNopModel
{
    public decimal Total { get; set; }

    public int NumberOfInstallment { get; set; }

    /// <summary>
    /// Whether instalments are offered at all.
    /// </summary>
    public bool Installment { get; set; }

    public string CardholderName { get; set; }

    public string CardNumber { get; set; }

    public string CardCode { get; set; }

    public string ExpireMonth { get; set; }

    public string ExpireYear { get; set; }
}
