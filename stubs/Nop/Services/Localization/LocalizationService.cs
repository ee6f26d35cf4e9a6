// Stand-in for nopCommerce 4.70: Nop.Services.Localization's ILanguageService over the seeded languages and ILocalizationService, keeping the locale resources in memory.
using Nop.Core;
using Nop.Core.Domain.Localization;

namespace Nop.Services.Localization;

public interface ILanguageService
{
    Task<IList<Language>> GetAllLanguagesAsync();
    Task<Language> GetLanguageByIdAsync(int languageId);
}

public interface ILocalizationService
{
    Task<string> GetResourceAsync(string resourceKey);
    Task<string> GetResourceAsync(string resourceKey, int languageId);
    Task AddOrUpdateLocaleResourceAsync(IDictionary<string, string> resources, int languageId);
    Task DeleteLocaleResourcesAsync(string resourceNamePrefix);
}

public class LanguageService : ILanguageService
{
    private readonly List<Language> _languages = NopSeedData.Languages();

    public Task<IList<Language>> GetAllLanguagesAsync() => Task.FromResult<IList<Language>>(_languages.ToList());

    public Task<Language> GetLanguageByIdAsync(int languageId) => Task.FromResult(_languages.FirstOrDefault(l => l.Id == languageId));
}

public class LocalizationService(IWorkContext workContext) : ILocalizationService
{
    // language id -> key (compared without case) -> text
    private readonly Dictionary<int, Dictionary<string, string>> _resources = new()
    {
        [NopSeedData.EnglishLanguageId] = new(NopSeedData.EnglishResources(), StringComparer.OrdinalIgnoreCase),
        [NopSeedData.TurkishLanguageId] = new(NopSeedData.TurkishResources(), StringComparer.OrdinalIgnoreCase)
    };

    public async Task<string> GetResourceAsync(string resourceKey) =>
        await GetResourceAsync(resourceKey, (await workContext.GetWorkingLanguageAsync()).Id);

    public Task<string> GetResourceAsync(string resourceKey, int languageId)
    {
        lock (_resources)
            return Task.FromResult(_resources.GetValueOrDefault(languageId)?.GetValueOrDefault((resourceKey ?? string.Empty).Trim()) ?? resourceKey);
    }

    public Task AddOrUpdateLocaleResourceAsync(IDictionary<string, string> resources, int languageId)
    {
        lock (_resources)
        {
            if (!_resources.TryGetValue(languageId, out var texts))
                _resources[languageId] = texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (key, value) in resources)
                texts[key.Trim()] = value;
        }
        return Task.CompletedTask;
    }

    public Task DeleteLocaleResourcesAsync(string resourceNamePrefix)
    {
        lock (_resources)
        {
            foreach (var texts in _resources.Values)
                foreach (var key in texts.Keys.Where(k => k.StartsWith(resourceNamePrefix, StringComparison.OrdinalIgnoreCase)).ToList())
                    texts.Remove(key);
        }
        return Task.CompletedTask;
    }
}
