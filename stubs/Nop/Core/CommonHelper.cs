// Stand-in for nopCommerce 4.70: Nop.Core.CommonHelper, small shared helpers.
using System.Security.Cryptography;

namespace Nop.Core;

/// <summary>
/// Represents a common helper
/// </summary>
public static class CommonHelper
{
    /// <summary>
    /// Generates a random code of the given number of digits
    /// </summary>
    public static string GenerateRandomDigitCode(int length)
    {
        var digits = new char[length];
        for (var i = 0; i < length; i++)
            digits[i] = (char)('0' + RandomNumberGenerator.GetInt32(10));

        return new string(digits);
    }
}
