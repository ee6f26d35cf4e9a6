// Stand-in for nopCommerce 4.70: Nop.Services.Localization.LanguageService over the seeded languages.
using Nop.Core.Domain.Localization;

namespace Nop.Services.Localization;

public class LanguageService : ILanguageService
{
    private readonly List<Language> _languages = NopSeedData.Languages();

    public Task<IList<Language>> GetAllLanguagesAsync(bool showHidden = false, int storeId = 0) =>
        Task.FromResult<IList<Language>>(_languages
            .Where(l => showHidden || l.Published)
            .OrderBy(l => l.DisplayOrder)
            .ToList());

    public Task<Language> GetLanguageByIdAsync(int languageId) =>
        Task.FromResult(_languages.FirstOrDefault(l => l.Id == languageId));
}
