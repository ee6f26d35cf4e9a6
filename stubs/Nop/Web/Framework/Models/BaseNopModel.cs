// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models' base view models and the DataTables grid's request and answer.
namespace Nop.Web.Framework.Models;

/// <summary>
/// Carries no CustomProperties, unlike nopCommerce's BaseNopModel.
/// </summary>
public record BaseNopModel
{
}

public record BaseNopEntityModel : BaseNopModel
{
    public virtual int Id { get; set; }
}

public record BaseSearchModel : BaseNopModel
{
    public string Draw { get; set; }
    public int Start { get; set; }
    public int Length { get; set; } = 15;
    // 1-based
    public int Page => Length > 0 ? Start / Length + 1 : 1;
    public int PageSize => Length;

    public void SetGridPageSize(int pageSize = 15)
    {
        Start = 0;
        Length = pageSize;
    }
}

public record BasePagedListModel<T> : BaseNopModel where T : BaseNopModel
{
    public IEnumerable<T> Data { get; set; }
    public string Draw { get; set; }
    public int RecordsTotal { get; set; }
    public int RecordsFiltered { get; set; }
}
