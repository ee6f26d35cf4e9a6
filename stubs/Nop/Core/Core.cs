// Stand-in for nopCommerce 4.70: Nop.Core's base entity, helpers, paged list and the store, work and web contexts.
using System.Security.Cryptography;
using Nop.Core.Domain.Customers;
using Nop.Core.Domain.Directory;
using Nop.Core.Domain.Localization;
using Nop.Core.Domain.Stores;

namespace Nop.Core;

public abstract class BaseEntity
{
    public int Id { get; set; }
}

public static class CommonHelper
{
    public static string GenerateRandomDigitCode(int length)
    {
        var digits = new char[length];
        for (var i = 0; i < length; i++)
            digits[i] = (char)('0' + RandomNumberGenerator.GetInt32(10));
        return new string(digits);
    }
}

public interface IPagedList<T> : IList<T>
{
    int PageIndex { get; }
    int PageSize { get; }
    int TotalCount { get; }
    int TotalPages { get; }
    bool HasPreviousPage { get; }
    bool HasNextPage { get; }
}

public class PagedList<T> : List<T>, IPagedList<T>
{
    /// <summary>
    /// No totalCount argument here; nopCommerce's constructor takes one for a source that is
    /// already a single page.
    /// </summary>
    public PagedList(IList<T> source, int pageIndex, int pageSize)
    {
        PageSize = Math.Max(pageSize, 1);
        PageIndex = Math.Max(pageIndex, 0);
        TotalCount = source?.Count ?? 0;
        TotalPages = (int)((TotalCount + (long)PageSize - 1) / PageSize);
        var skip = (long)PageIndex * PageSize;
        if (source != null && skip < TotalCount)
            AddRange(source.Skip((int)skip).Take(PageSize));
    }

    public int PageIndex { get; }
    public int PageSize { get; }
    public int TotalCount { get; }
    public int TotalPages { get; }
    public bool HasPreviousPage => PageIndex > 0;
    public bool HasNextPage => PageIndex + 1 < TotalPages;
}

public interface IStoreContext
{
    Task<Store> GetCurrentStoreAsync();
    Task<int> GetActiveStoreScopeConfigurationAsync();
}

public interface IWorkContext
{
    Task<Customer> GetCurrentCustomerAsync();
    Task<Language> GetWorkingLanguageAsync();
    Task<Currency> GetWorkingCurrencyAsync();
    Task SetWorkingCurrencyAsync(Currency currency);
}

public interface IWebHelper
{
    // ends with a slash
    string GetStoreLocation(bool? useSsl = null);
    string GetStoreHost(bool useSsl);
    string GetCurrentIpAddress();
}
