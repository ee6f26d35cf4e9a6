/*
 * Persisted entity pairing a category id with an installment count and a decimal rate.
 */
using Nop.Core;

namespace Nop.Plugin.Payments.HalkBankPos.Domains
{
    public class HalkBankCategoryInstallment : BaseEntity
    {
        public int CategoryId { get; set; }
        public int Installment { get; set; }
        public decimal Rate { get; set; }

    }
}
