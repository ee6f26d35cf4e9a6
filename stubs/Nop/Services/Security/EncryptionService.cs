// Stand-in for nopCommerce 4.70: Nop.Services.Security's IEncryptionService (a reversible AES cipher keyed by the program's key), IPermissionService and StandardPermissionProvider.
using System.Security.Cryptography;
using System.Text;
using Nop.Core.Domain.Security;

namespace Nop.Services.Security;

public interface IEncryptionService
{
    string EncryptText(string plainText);
    string DecryptText(string cipherText);
}

public interface IPermissionService
{
    Task<bool> AuthorizeAsync(PermissionRecord permission);
}

public static class StandardPermissionProvider
{
    public static readonly PermissionRecord ManagePaymentMethods = new() { SystemName = "ManagePaymentMethods" };
    public static readonly PermissionRecord ManagePlugins = new() { SystemName = "ManagePlugins" };
}

public class EncryptionService : IEncryptionService
{
    private const string EncryptionKey = "stand-in-store-encryption-key";

    private static Aes CreateAes()
    {
        var aes = Aes.Create();
        aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(EncryptionKey));
        aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(EncryptionKey));
        return aes;
    }

    /// <summary>
    /// nopCommerce's EncryptText takes an optional key argument and uses TripleDES; this stub has
    /// no such argument.
    /// </summary>
    public string EncryptText(string plainText)
    {
        if (string.IsNullOrEmpty(plainText))
            return plainText ?? string.Empty;
        using var aes = CreateAes();
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV));
    }

    public string DecryptText(string cipherText)
    {
        if (string.IsNullOrEmpty(cipherText))
            return cipherText ?? string.Empty;
        using var aes = CreateAes();
        return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), aes.IV));
    }
}

public class PermissionService : IPermissionService
{
    /// <summary>
    /// Any non-null permission is granted, whereas nopCommerce checks it against the current
    /// customer's roles.
    /// </summary>
    public Task<bool> AuthorizeAsync(PermissionRecord permission) => Task.FromResult(permission != null);
}
