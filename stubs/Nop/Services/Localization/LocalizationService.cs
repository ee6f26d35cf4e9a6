// Stand-in for nopCommerce 4.70: Nop.Services.Localization.LocalizationService, keeping the locale resources in memory.
using Nop.Core;

namespace Nop.Services.Localization;

public class LocalizationService : ILocalizationService
{
    private readonly IWorkContext _workContext;
    private readonly ILanguageService _languageService;
    // (language id, key) -> text; keys compared without case
    private readonly Dictionary<int, Dictionary<string, string>> _resources = new();
    private readonly object _lock = new();

    public LocalizationService(IWorkContext workContext, ILanguageService languageService)
    {
        _workContext = workContext;
        _languageService = languageService;
        Add(NopSeedData.EnglishLanguageId, NopSeedData.EnglishResources());
        Add(NopSeedData.TurkishLanguageId, NopSeedData.TurkishResources());
    }

    private void Add(int languageId, IDictionary<string, string> resources)
    {
        lock (_lock)
        {
            if (!_resources.TryGetValue(languageId, out var texts))
                _resources[languageId] = texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var (key, value) in resources)
                texts[key.Trim()] = value;
        }
    }

    private string Find(string resourceKey, int languageId)
    {
        var key = (resourceKey ?? string.Empty).Trim();
        lock (_lock)
        {
            if (_resources.TryGetValue(languageId, out var texts) && texts.TryGetValue(key, out var value))
                return value;
        }
        return null;
    }

    public async Task<string> GetResourceAsync(string resourceKey) =>
        await GetResourceAsync(resourceKey, (await _workContext.GetWorkingLanguageAsync()).Id);

    public Task<string> GetResourceAsync(string resourceKey, int languageId) =>
        Task.FromResult(Find(resourceKey, languageId) ?? resourceKey);

    public async Task AddOrUpdateLocaleResourceAsync(IDictionary<string, string> resources, int? languageId = null)
    {
        var languageIds = languageId.HasValue
            ? new List<int> { languageId.Value }
            : (await _languageService.GetAllLanguagesAsync(true)).Select(l => l.Id).ToList();
        foreach (var id in languageIds)
            Add(id, resources);
    }

    public Task DeleteLocaleResourcesAsync(string resourceNamePrefix, int? languageId = null)
    {
        lock (_lock)
        {
            foreach (var (id, texts) in _resources)
            {
                if (languageId.HasValue && languageId.Value != id)
                    continue;
                foreach (var key in texts.Keys.Where(k => k.StartsWith(resourceNamePrefix, StringComparison.OrdinalIgnoreCase)).ToList())
                    texts.Remove(key);
            }
        }
        return Task.CompletedTask;
    }

    public async Task<string> GetLocalizedEnumAsync<TEnum>(TEnum enumValue, int? languageId = null) where TEnum : struct
    {
        var key = $"Enums.{typeof(TEnum)}.{enumValue}";
        var id = languageId ?? (await _workContext.GetWorkingLanguageAsync()).Id;
        return Find(key, id) ?? enumValue.ToString();
    }
}
