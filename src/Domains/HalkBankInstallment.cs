/*
 * Persisted entity pairing an installment count with a decimal rate, with no category attached.
 */
using Nop.Core;

namespace Nop.Plugin.Payments.HalkBankPos.Domains;

public class HalkBankInstallment : BaseEntity
{
    public int Installment { get; set; }
    public decimal Rate { get; set; }
}
