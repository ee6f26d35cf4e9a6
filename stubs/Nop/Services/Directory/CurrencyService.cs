// Stand-in for nopCommerce 4.70: Nop.Services.Directory.CurrencyService over the seeded currencies.
using Nop.Core.Domain.Directory;

namespace Nop.Services.Directory;

public class CurrencyService : ICurrencyService
{
    private readonly List<Currency> _currencies = NopSeedData.Currencies();

    public Task<Currency> GetCurrencyByIdAsync(int currencyId) =>
        Task.FromResult(_currencies.FirstOrDefault(c => c.Id == currencyId));

    public Task<Currency> GetCurrencyByCodeAsync(string currencyCode) =>
        Task.FromResult(_currencies.FirstOrDefault(c => string.Equals(c.CurrencyCode, currencyCode, StringComparison.OrdinalIgnoreCase)));

    public Task<IList<Currency>> GetAllCurrenciesAsync(bool showHidden = false, int storeId = 0) =>
        Task.FromResult<IList<Currency>>(_currencies
            .Where(c => showHidden || c.Published)
            .OrderBy(c => c.DisplayOrder)
            .ToList());

    public Task<Currency> GetPrimaryStoreCurrencyAsync() => GetCurrencyByIdAsync(NopSeedData.TryCurrencyId);

    public async Task<decimal> ConvertFromPrimaryStoreCurrencyAsync(decimal amount, Currency targetCurrency)
    {
        ArgumentNullException.ThrowIfNull(targetCurrency);
        var primary = await GetPrimaryStoreCurrencyAsync();
        return amount / primary.Rate * targetCurrency.Rate;
    }
}
