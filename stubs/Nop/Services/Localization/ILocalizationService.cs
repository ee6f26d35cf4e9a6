// Stand-in for nopCommerce 4.70: Nop.Services.Localization.ILocalizationService.
namespace Nop.Services.Localization;

public interface ILocalizationService
{
    /// <summary>Text of a resource in the working language; the key itself when missing</summary>
    Task<string> GetResourceAsync(string resourceKey);

    /// <summary>Text of a resource in a language; the key itself when missing</summary>
    Task<string> GetResourceAsync(string resourceKey, int languageId);

    /// <summary>Adds or updates resources for one language, or for every language when languageId is null</summary>
    Task AddOrUpdateLocaleResourceAsync(IDictionary<string, string> resources, int? languageId = null);

    /// <summary>Deletes the resources whose key starts with the prefix, in one or every language</summary>
    Task DeleteLocaleResourcesAsync(string resourceNamePrefix, int? languageId = null);

    /// <summary>Text of resource "Enums.&lt;full enum type name&gt;.&lt;value&gt;"; the value's name when missing</summary>
    Task<string> GetLocalizedEnumAsync<TEnum>(TEnum enumValue, int? languageId = null) where TEnum : struct;
}
