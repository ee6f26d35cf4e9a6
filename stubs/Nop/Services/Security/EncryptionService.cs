// Stand-in for nopCommerce 4.70: Nop.Services.Security.EncryptionService, a reversible AES cipher keyed by the program's key.
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;

namespace Nop.Services.Security;

public class EncryptionService : IEncryptionService
{
    /// <summary>Configuration key of the program's encryption key</summary>
    public const string EncryptionKeyConfigurationKey = "Security:EncryptionKey";
    public const string DefaultEncryptionKey = "stand-in-store-encryption-key";

    private readonly string _encryptionKey;

    public EncryptionService(IConfiguration configuration = null)
    {
        var key = configuration?[EncryptionKeyConfigurationKey];
        _encryptionKey = string.IsNullOrEmpty(key) ? DefaultEncryptionKey : key;
    }

    private Aes CreateAes(string encryptionPrivateKey)
    {
        var key = string.IsNullOrEmpty(encryptionPrivateKey) ? _encryptionKey : encryptionPrivateKey;
        var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
        aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
        return aes;
    }

    public string EncryptText(string plainText, string encryptionPrivateKey = "")
    {
        if (string.IsNullOrEmpty(plainText))
            return plainText ?? string.Empty;
        using var aes = CreateAes(encryptionPrivateKey);
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV));
    }

    public string DecryptText(string cipherText, string encryptionPrivateKey = "")
    {
        if (string.IsNullOrEmpty(cipherText))
            return cipherText ?? string.Empty;
        using var aes = CreateAes(encryptionPrivateKey);
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), aes.IV));
    }
}
