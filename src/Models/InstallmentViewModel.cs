namespace Nop.Plugin.Payments.HalkBankPos.Models;

/// <summary>
/// Instalment options for a card, returned by the BIN check and kept in session for the payment
/// info step.
/// </summary>
public class InstallmentViewModel
{
    public decimal TotalAmount { get; set; }

    public string BankName { get; set; }

    public string CardType { get; set; }

    public string CardAssociation { get; set; }

    public string BinNumber { get; set; }

    public string CardFamily { get; set; }

    public List<InstallmentItem> InstallmentItems { get; set; } = new();

    /// <summary>
    /// Starts the list afresh with the single-payment row.
    /// </summary>
    public void AddCashRate(decimal amount, string text)
    {
        InstallmentItems = new List<InstallmentItem>
        {
            new()
            {
                Text = text,
                Installment = 1,
                Rate = decimal.Zero,
                Amount = amount.ToString("N2"),
                AmountValue = amount,
                TotalAmount = amount.ToString("N2"),
                TotalAmountValue = amount
            }
        };
    }

    /// <summary>
    /// One instalment option
    /// </summary>
    public class InstallmentItem
    {
        public string Text { get; set; }

        public int Installment { get; set; }

        public decimal Rate { get; set; }

        public string Amount { get; set; }

        public decimal AmountValue { get; set; }

        public string TotalAmount { get; set; }

        public decimal TotalAmountValue { get; set; }
    }
}
