// Stand-in for nopCommerce 4.70: Nop.Core.IPagedList, one page of a list with its paging data.
namespace Nop.Core;

/// <summary>
/// Paged list interface
/// </summary>
public interface IPagedList<T> : IList<T>
{
    int PageIndex { get; }
    int PageSize { get; }
    int TotalCount { get; }
    int TotalPages { get; }
    bool HasPreviousPage { get; }
    bool HasNextPage { get; }
}
