// Stand-in for nopCommerce 4.70: Nop.Services.Directory's ICurrencyService over the seeded currencies.
using Nop.Core.Domain.Directory;

namespace Nop.Services.Directory;

public interface ICurrencyService
{
    Task<Currency> GetCurrencyByIdAsync(int currencyId);
    Task<IList<Currency>> GetAllCurrenciesAsync(int storeId = 0);
    Task<decimal> ConvertFromPrimaryStoreCurrencyAsync(decimal amount, Currency targetCurrency);
}

public class CurrencyService : ICurrencyService
{
    private readonly List<Currency> _currencies = NopSeedData.Currencies();

    public Task<Currency> GetCurrencyByIdAsync(int currencyId) => Task.FromResult(_currencies.FirstOrDefault(c => c.Id == currencyId));

    public Task<IList<Currency>> GetAllCurrenciesAsync(int storeId = 0) => Task.FromResult<IList<Currency>>(_currencies.ToList());

    public Task<decimal> ConvertFromPrimaryStoreCurrencyAsync(decimal amount, Currency targetCurrency)
    {
        ArgumentNullException.ThrowIfNull(targetCurrency);
        // The primary currency is the seeded one with this id, not the one named in currency
        // settings as in nopCommerce.
        var primary = _currencies.First(c => c.Id == NopSeedData.TryCurrencyId);
        return Task.FromResult(amount / primary.Rate * targetCurrency.Rate);
    }
}
