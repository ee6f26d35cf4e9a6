// Stand-in for the Iyzipay SDK: the connection options of a call.
namespace Iyzipay;

public class Options
{
    public string ApiKey { get; set; }
    public string SecretKey { get; set; }
    public string BaseUrl { get; set; }
}
