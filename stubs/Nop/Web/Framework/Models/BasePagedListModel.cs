// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.BasePagedListModel, the answer to a DataTables grid.
namespace Nop.Web.Framework.Models;

/// <summary>
/// Represents the rows of one grid page with its counts
/// </summary>
public record BasePagedListModel<T> : BaseNopModel where T : BaseNopModel
{
    public IEnumerable<T> Data { get; set; }

    public string Draw { get; set; }

    public int RecordsTotal { get; set; }

    public int RecordsFiltered { get; set; }
}
