// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.Extensions, filling grid answers from paged lists.
using Nop.Core;

namespace Nop.Web.Framework.Models.Extensions;

public static class PagedListExtensions
{
    public static IPagedList<T> ToPagedList<T>(this IList<T> list, BaseSearchModel searchModel) =>
        new PagedList<T>(list, searchModel.Page - 1, searchModel.PageSize);

    public static TListModel PrepareToGrid<TListModel, TModel, TObject>(this TListModel listModel,
        BaseSearchModel searchModel, IPagedList<TObject> objectList, Func<IEnumerable<TModel>> dataFillFunction)
        where TListModel : BasePagedListModel<TModel>
        where TModel : BaseNopModel
    {
        listModel.Data = dataFillFunction().ToList();
        listModel.Draw = searchModel?.Draw;
        listModel.RecordsTotal = listModel.RecordsFiltered = objectList?.TotalCount ?? 0;
        return listModel;
    }

    public static async Task<TListModel> PrepareToGridAsync<TListModel, TModel, TObject>(this TListModel listModel,
        BaseSearchModel searchModel, IPagedList<TObject> objectList, Func<IAsyncEnumerable<TModel>> dataFillFunction)
        where TListModel : BasePagedListModel<TModel>
        where TModel : BaseNopModel
    {
        var data = new List<TModel>();
        await foreach (var item in dataFillFunction())
            data.Add(item);
        return listModel.PrepareToGrid(searchModel, objectList, () => data);
    }

    public static async IAsyncEnumerable<TResult> SelectAwait<TSource, TResult>(this IEnumerable<TSource> source,
        Func<TSource, Task<TResult>> selector)
    {
        foreach (var item in source)
            yield return await selector(item);
    }
}
