// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.Extensions, filling grid answers from paged lists.
using Nop.Core;

namespace Nop.Web.Framework.Models.Extensions;

/// <summary>
/// Grid and paging extensions
/// </summary>
public static class PagedListExtensions
{
    /// <summary>
    /// Takes the page of the list that the search model asks for
    /// </summary>
    public static IPagedList<T> ToPagedList<T>(this IList<T> list, BaseSearchModel searchModel)
    {
        return new PagedList<T>(list, searchModel.Page - 1, searchModel.PageSize);
    }

    /// <summary>
    /// Fills the grid answer: rows from dataFillFunction, counts from the paged list, draw from the search
    /// </summary>
    public static TListModel PrepareToGrid<TListModel, TModel, TObject>(this TListModel listModel,
        BaseSearchModel searchModel, IPagedList<TObject> objectList, Func<IEnumerable<TModel>> dataFillFunction)
        where TListModel : BasePagedListModel<TModel>
        where TModel : BaseNopModel
    {
        listModel.Data = dataFillFunction().ToList();
        listModel.Draw = searchModel?.Draw;
        listModel.RecordsTotal = objectList?.TotalCount ?? 0;
        listModel.RecordsFiltered = objectList?.TotalCount ?? 0;

        return listModel;
    }

    /// <summary>
    /// Fills the grid answer from rows built asynchronously
    /// </summary>
    public static async Task<TListModel> PrepareToGridAsync<TListModel, TModel, TObject>(this TListModel listModel,
        BaseSearchModel searchModel, IPagedList<TObject> objectList, Func<IAsyncEnumerable<TModel>> dataFillFunction)
        where TListModel : BasePagedListModel<TModel>
        where TModel : BaseNopModel
    {
        var data = new List<TModel>();
        await foreach (var item in dataFillFunction())
            data.Add(item);

        listModel.Data = data;
        listModel.Draw = searchModel?.Draw;
        listModel.RecordsTotal = objectList?.TotalCount ?? 0;
        listModel.RecordsFiltered = objectList?.TotalCount ?? 0;

        return listModel;
    }

    /// <summary>
    /// Projects each element with an asynchronous selector, one after another
    /// </summary>
    public static async IAsyncEnumerable<TResult> SelectAwait<TSource, TResult>(this IEnumerable<TSource> source,
        Func<TSource, Task<TResult>> selector)
    {
        foreach (var item in source)
            yield return await selector(item);
    }
}
