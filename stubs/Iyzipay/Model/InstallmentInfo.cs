// Stand-in for the Iyzipay SDK: the instalment-information look-up, answered from a small BIN table of its own instead of a network call.
using Iyzipay.Request;

namespace Iyzipay.Model;

public class InstallmentInfo
{
    private static readonly InstallmentDetail[] Bins =
    {
        new() { BinNumber = "540061", BankName = "Halkbank", CardType = "CREDIT_CARD", CardAssociation = "MASTER_CARD", CardFamilyName = "Paraf" },
        new() { BinNumber = "552879", BankName = "Halkbank", CardType = "CREDIT_CARD", CardAssociation = "MASTER_CARD", CardFamilyName = "Paraf" },
        new() { BinNumber = "415565", BankName = "Halkbank", CardType = "DEBIT_CARD", CardAssociation = "VISA", CardFamilyName = "Paraf" },
        new() { BinNumber = "454360", BankName = "Akbank", CardType = "CREDIT_CARD", CardAssociation = "VISA", CardFamilyName = "Axess" }
    };

    public string Status { get; set; }
    public string ErrorMessage { get; set; }
    public List<InstallmentDetail> InstallmentDetails { get; set; } = new();

    /// <summary>
    /// Options, Price and Locale are ignored and no instalment prices are returned, whereas Iyzipay
    /// prices each instalment option of the card from Price.
    /// </summary>
    public static InstallmentInfo Retrieve(RetrieveInstallmentInfoRequest request, Options options)
    {
        var bin = request?.BinNumber ?? string.Empty;
        if (bin.Length > 6)
            bin = bin.Substring(0, 6);

        var detail = Bins.FirstOrDefault(b => b.BinNumber == bin);
        if (detail is null)
            return new InstallmentInfo { Status = "failure", ErrorMessage = "BIN number not found: " + bin };

        return new InstallmentInfo
        {
            Status = "success",
            InstallmentDetails = new List<InstallmentDetail>
            {
                new()
                {
                    BinNumber = detail.BinNumber,
                    BankName = detail.BankName,
                    CardType = detail.CardType,
                    CardAssociation = detail.CardAssociation,
                    CardFamilyName = detail.CardFamilyName
                }
            }
        };
    }
}
