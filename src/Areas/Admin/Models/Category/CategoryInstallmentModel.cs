using Microsoft.AspNetCore.Mvc.Rendering;
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Category;

/// <summary>
/// Represents a category installment model
/// </summary>
public record CategoryInstallmentModel : BaseNopEntityModel
{
    #region Ctor

    /// <summary>
    /// Initializes an instance of the <see cref="CategoryInstallmentModel"/> class
    /// </summary>
    public CategoryInstallmentModel()
    {
        // Starts empty so the category picker never renders from null; whoever builds the model
        // fills it, and an empty list gives a picker with no choices.
        AvailableCategories = new List<SelectListItem>();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the category identifier
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.IsBankPos.Field.Category")]
    public int CategoryId { get; set; }

    /// <summary>
    /// Gets or sets the available categories
    /// </summary>
    public IList<SelectListItem> AvailableCategories { get; set; }

    /// <summary>
    /// Gets or sets the category name
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.IsBankPos.Field.CategoryName")]
    public string CategoryName { get; set; }

    /// <summary>
    /// Gets or sets the installment count
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.IsBankPos.Field.Installment")]
    public int Installment { get; set; }

    /// <summary>
    /// Gets or sets the rate
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.IsBankPos.Field.Rate")]
    public decimal Rate { get; set; }

    #endregion
}
