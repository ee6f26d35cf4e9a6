// Stand-in for nopCommerce 4.70: Nop.Services.Security.IEncryptionService.
namespace Nop.Services.Security;

public interface IEncryptionService
{
    /// <summary>Encrypts a text with the program's key (or the given one); empty stays empty</summary>
    string EncryptText(string plainText, string encryptionPrivateKey = "");

    /// <summary>Decrypts a text made by EncryptText; empty stays empty</summary>
    string DecryptText(string cipherText, string encryptionPrivateKey = "");
}
