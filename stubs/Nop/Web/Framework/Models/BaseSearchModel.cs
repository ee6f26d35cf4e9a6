// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.BaseSearchModel, the paging request of a DataTables grid.
namespace Nop.Web.Framework.Models;

/// <summary>
/// Represents base search model; the grid posts Draw, Start and Length
/// </summary>
public record BaseSearchModel : BaseNopModel
{
    /// <summary>
    /// Gets or sets the grid's request counter, echoed back in the answer
    /// </summary>
    public string Draw { get; set; }

    /// <summary>
    /// Gets or sets the index of the first row of the requested page
    /// </summary>
    public int Start { get; set; }

    /// <summary>
    /// Gets or sets the number of rows of a page
    /// </summary>
    public int Length { get; set; } = 15;

    /// <summary>
    /// Gets the requested page number (1-based)
    /// </summary>
    public int Page => Length > 0 ? Start / Length + 1 : 1;

    /// <summary>
    /// Gets the page size
    /// </summary>
    public int PageSize => Length;

    /// <summary>
    /// Gets or sets the page sizes offered by the grid, comma-separated
    /// </summary>
    public string AvailablePageSizes { get; set; }

    /// <summary>
    /// Sets the grid's page size and the offered page sizes
    /// </summary>
    public void SetGridPageSize(int pageSize = 15, string availablePageSizes = "15, 20, 50, 100")
    {
        Start = 0;
        Length = pageSize;
        AvailablePageSizes = availablePageSizes;
    }
}
