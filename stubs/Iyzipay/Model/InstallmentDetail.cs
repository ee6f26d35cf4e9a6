// Stand-in for the Iyzipay SDK: what the look-up tells about one card BIN.
namespace Iyzipay.Model;

public class InstallmentDetail
{
    public string BinNumber { get; set; }
    public string BankName { get; set; }
    public string CardType { get; set; }
    public string CardAssociation { get; set; }
    public string CardFamilyName { get; set; }
}
