// Stand-in for nopCommerce 4.70: Nop.Web.Framework.WebWorkContext, the IWorkContext of a request (one seeded customer; language and currency kept in the session).
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Nop.Core;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Localization;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Localization;

namespace Nop.Services.Common;

public class WebWorkContext : IWorkContext
{
    public const string WorkingCurrencySessionKey = "Nop.WorkingCurrencyId";
    public const string WorkingLanguageSessionKey = "Nop.WorkingLanguageId";

    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly ICustomerService _customerService;
    private readonly ILanguageService _languageService;
    private readonly ICurrencyService _currencyService;
    // used when there is no request (and so no session)
    private int _currencyIdWithoutSession = NopSeedData.TryCurrencyId;

    public WebWorkContext(IHttpContextAccessor httpContextAccessor, ICustomerService customerService,
        ILanguageService languageService, ICurrencyService currencyService)
    {
        _httpContextAccessor = httpContextAccessor;
        _customerService = customerService;
        _languageService = languageService;
        _currencyService = currencyService;
    }

    private ISession Session => _httpContextAccessor?.HttpContext?.Features.Get<ISessionFeature>()?.Session;

    public Task<Customer> GetCurrentCustomerAsync() => _customerService.GetCustomerByIdAsync(NopSeedData.CustomerId);

    public async Task<Language> GetWorkingLanguageAsync()
    {
        var languageId = Session?.GetInt32(WorkingLanguageSessionKey) ?? NopSeedData.EnglishLanguageId;
        return await _languageService.GetLanguageByIdAsync(languageId)
            ?? await _languageService.GetLanguageByIdAsync(NopSeedData.EnglishLanguageId);
    }

    /// <summary>Sets the working language of this session</summary>
    public Task SetWorkingLanguageAsync(Language language)
    {
        ArgumentNullException.ThrowIfNull(language);
        Session?.SetInt32(WorkingLanguageSessionKey, language.Id);
        return Task.CompletedTask;
    }

    public async Task<Currency> GetWorkingCurrencyAsync()
    {
        var session = Session;
        var currencyId = session != null
            ? session.GetInt32(WorkingCurrencySessionKey) ?? NopSeedData.TryCurrencyId
            : _currencyIdWithoutSession;
        return await _currencyService.GetCurrencyByIdAsync(currencyId)
            ?? await _currencyService.GetPrimaryStoreCurrencyAsync();
    }

    public Task SetWorkingCurrencyAsync(Currency currency)
    {
        ArgumentNullException.ThrowIfNull(currency);
        var session = Session;
        if (session != null)
            session.SetInt32(WorkingCurrencySessionKey, currency.Id);
        else
            _currencyIdWithoutSession = currency.Id;
        return Task.CompletedTask;
    }
}
