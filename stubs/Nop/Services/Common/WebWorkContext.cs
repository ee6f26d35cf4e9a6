// Stand-in for nopCommerce 4.70: Nop.Web.Framework's WebStoreContext and WebWorkContext (one store, one seeded customer, English, the currency kept in the session).
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Nop.Core;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Localization;
using Nop.Core.Domain.Stores;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Localization;

namespace Nop.Services.Common;

public class WebStoreContext : IStoreContext
{
    private readonly Store _store = NopSeedData.Store();

    public Task<Store> GetCurrentStoreAsync() => Task.FromResult(_store);

    public Task<int> GetActiveStoreScopeConfigurationAsync() => Task.FromResult(0);
}

public class WebWorkContext(IHttpContextAccessor httpContextAccessor, ICustomerService customerService,
    ILanguageService languageService, ICurrencyService currencyService) : IWorkContext
{
    private const string WorkingCurrencySessionKey = "Nop.WorkingCurrencyId";

    // used when there is no request (and so no session)
    private int _currencyIdWithoutSession = NopSeedData.TryCurrencyId;

    private ISession Session => httpContextAccessor?.HttpContext?.Features.Get<ISessionFeature>()?.Session;

    /// <summary>
    /// Always gives the seeded customer; nopCommerce finds the signed-in customer or a guest.
    /// </summary>
    public Task<Customer> GetCurrentCustomerAsync() => customerService.GetCustomerByIdAsync(NopSeedData.CustomerId);

    public Task<Language> GetWorkingLanguageAsync() => languageService.GetLanguageByIdAsync(NopSeedData.EnglishLanguageId);

    public Task<Currency> GetWorkingCurrencyAsync() =>
        currencyService.GetCurrencyByIdAsync(Session is { } session
            ? session.GetInt32(WorkingCurrencySessionKey) ?? NopSeedData.TryCurrencyId
            : _currencyIdWithoutSession);

    /// <summary>
    /// The choice is kept in the session, not as a customer attribute as in nopCommerce.
    /// </summary>
    public Task SetWorkingCurrencyAsync(Currency currency)
    {
        ArgumentNullException.ThrowIfNull(currency);
        if (Session is { } session)
            session.SetInt32(WorkingCurrencySessionKey, currency.Id);
        else
            _currencyIdWithoutSession = currency.Id;
        return Task.CompletedTask;
    }
}
