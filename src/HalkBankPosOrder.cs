using Nop.Core;

namespace Nop.Plugin.Payments.HalkBankPos;

/// <summary>
/// One payment attempt through the bank: inserted when the payment step is shown and filled as the
/// payment goes on. Kept in session as well, so every member has a public setter.
/// </summary>
public class HalkBankPosOrder : BaseEntity
{
    public int CustomerId { get; set; }
    public Guid PaymentInfoSession { get; set; }
    public string Email { get; set; }
    public string Hash { get; set; }
    public string Token { get; set; }
    public Guid OrderNumber { get; set; }
    public string TransId { get; set; }
    public string AuthCode { get; set; }
    public string UserIpAddress { get; set; }
    public string UserAgent { get; set; }
    public int Installment { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal PaymentAmount { get; set; }
    public string BankErrorMessage { get; set; }
    public int StatusId { get; set; }
    public string BankRequest { get; set; }
    public string BankResponse { get; set; }
    public string PaymentInfo { get; set; }
    public string RefundRequest { get; set; }
    public string RefundResponse { get; set; }
    public Guid? PaymentResultSession { get; set; }
    public DateTime? PaidDate { get; set; }
    public DateTime CreateDate { get; set; }

    /// <summary>
    /// Sets what a new row must hold: its creation time and a new payment session.
    /// </summary>
    public void MarkAsCreated()
    {
        CreateDate = DateTime.UtcNow;
        PaymentInfoSession = Guid.NewGuid();
    }
}
