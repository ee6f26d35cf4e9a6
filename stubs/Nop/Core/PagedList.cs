// Stand-in for nopCommerce 4.70: Nop.Core.PagedList, pages an in-memory list.
namespace Nop.Core;

/// <summary>
/// Paged list
/// </summary>
public class PagedList<T> : List<T>, IPagedList<T>
{
    /// <summary>
    /// Takes the page pageIndex (zero-based) of pageSize items from source
    /// </summary>
    public PagedList(IList<T> source, int pageIndex, int pageSize)
    {
        pageSize = Math.Max(pageSize, 1);
        pageIndex = Math.Max(pageIndex, 0);

        TotalCount = source?.Count ?? 0;
        TotalPages = (int)((TotalCount + (long)pageSize - 1) / pageSize);
        PageIndex = pageIndex;
        PageSize = pageSize;

        var skip = (long)pageIndex * pageSize;
        if (source != null && skip < TotalCount)
            AddRange(source.Skip((int)skip).Take(pageSize));
    }

    public int PageIndex { get; }
    public int PageSize { get; }
    public int TotalCount { get; }
    public int TotalPages { get; }
    public bool HasPreviousPage => PageIndex > 0;
    public bool HasNextPage => PageIndex + 1 < TotalPages;
}
