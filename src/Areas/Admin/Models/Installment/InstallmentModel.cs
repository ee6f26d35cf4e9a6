using Microsoft.AspNetCore.Mvc.Rendering;
using Nop.Web.Framework.Models;
using Nop.Web.Framework.Mvc.ModelBinding;

namespace Nop.Plugin.Payments.HalkBankPos.Areas.Admin.Models.Installment;

/// <summary>
/// Halkbank installment model.
/// </summary>
public record InstallmentModel : BaseNopEntityModel
{
    #region Ctor

    /// <summary>
    /// Halkbank installment model ctor
    /// </summary>
    public InstallmentModel()
    {
       // The nested model is created up front so the add form can bind to it and views can read it
       // without a null check; a posted form still overwrites it.
       AddInstallmentModels = new AddInstallmentModel();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the installment count
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.Installment")]
    public int Installment { get; set; }

    /// <summary>
    /// Gets or sets the rate
    /// </summary>
    [NopResourceDisplayName("Plugin.Payments.HalkBankPos.Field.Rate")]
    public decimal Rate { get; set; }


    /// <summary>
    /// Separate nested model for the add form, so new installment values do not mix with the
    /// Installment and Rate fields of the row being edited.
    /// </summary>
    public AddInstallmentModel AddInstallmentModels { get; set; }

    #endregion

    #region Nested Class

    /// <summary>
    /// Represents an installment model
    /// </summary>
    public record AddInstallmentModel : BaseNopEntityModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the installment count
        /// </summary>
        public int Installment { get; set; }

        /// <summary>
        /// Gets or sets the rate
        /// </summary>
        public decimal Rate { get; set; }

        #endregion
    }

    #endregion
}
