/*
 * Unit-tests the signing and expiry helpers of HelperApiOptions: a hash is base64 SHA-1 over
 * ISO-8859-9 bytes, a month gets two digits and a four-digit year keeps its last two.
 */
using System.Security.Cryptography;
using System.Text;
using Nop.Plugin.Payments.HalkBankPos.Helpers;

namespace HalkBankPos.Tests;

/// <summary>The signing and card-expiry encoding that every exchange with the bank rests on</summary>
public class BankExchangeTests
{
    /// <summary>
    /// .NET has no ISO-8859-9 until CodePagesEncodingProvider is registered, so the registration
    /// runs before any test asks for it.
    /// </summary>
    static BankExchangeTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    [Fact]
    public void Hash_is_base64_sha1_of_the_turkish_code_page_bytes()
    {
        const string text = "700100000Şükrü Öğüç";
        var turkish = Convert.ToBase64String(SHA1.HashData(Encoding.GetEncoding("ISO-8859-9").GetBytes(text)));
        var utf8 = Convert.ToBase64String(SHA1.HashData(Encoding.UTF8.GetBytes(text)));

        Assert.Equal(turkish, HelperApiOptions.ComputeSha1Hash(text));
        // The Turkish letters encode to different bytes in UTF-8, so this proves the sample tells
        // the two encodings apart.
        Assert.NotEqual(utf8, turkish);
    }

    [Theory]
    [InlineData(3, "03")]
    [InlineData(12, "12")]
    public void Expiry_month_has_two_digits(int month, string expected) =>
        Assert.Equal(expected, HelperApiOptions.EncodeExpireMonth(month));

    [Fact]
    public void Expiry_year_keeps_the_last_two_digits_of_a_four_digit_year()
    {
        Assert.Equal("27", HelperApiOptions.EncodeExpireYear(2027));
        Assert.Throws<ArgumentException>(() => HelperApiOptions.EncodeExpireYear(27));
    }
}
