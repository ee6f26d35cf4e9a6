// Stand-in for the Iyzipay SDK: the languages of a reply.
namespace Iyzipay.Model;

public enum Locale
{
    TR,
    EN
}
