using Nop.Web.Framework.Models;

namespace Nop.Plugin.Payments.HalkBankPos.Models;

/// <summary>
/// Represents an order control model
/// </summary>
public record OrderControlModel : BaseNopModel
{
    /// <summary>
    /// Carries the order keys with the transaction and amount to check.
    /// </summary>
    public Guid OrderGuid { get; set; }

    public int OrderId { get; set; }

    public string TransactionId { get; set; }

    public decimal Amount { get; set; }
}
