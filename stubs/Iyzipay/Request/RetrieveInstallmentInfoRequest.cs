// Stand-in for the Iyzipay SDK: the request of an instalment-information look-up.
namespace Iyzipay.Request;

public class RetrieveInstallmentInfoRequest
{
    public string Locale { get; set; }
    public string ConversationId { get; set; }
    public string BinNumber { get; set; }
    public string Price { get; set; }
}
