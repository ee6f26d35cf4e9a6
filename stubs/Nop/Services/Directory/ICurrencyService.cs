// Stand-in for nopCommerce 4.70: Nop.Services.Directory.ICurrencyService.
using Nop.Core.Domain.Directory;

namespace Nop.Services.Directory;

public interface ICurrencyService
{
    Task<Currency> GetCurrencyByIdAsync(int currencyId);

    Task<Currency> GetCurrencyByCodeAsync(string currencyCode);

    Task<IList<Currency>> GetAllCurrenciesAsync(bool showHidden = false, int storeId = 0);

    /// <summary>The primary store currency (TRY)</summary>
    Task<Currency> GetPrimaryStoreCurrencyAsync();

    /// <summary>Converts an amount in the primary store currency into the target currency by its rate</summary>
    Task<decimal> ConvertFromPrimaryStoreCurrencyAsync(decimal amount, Currency targetCurrency);
}
