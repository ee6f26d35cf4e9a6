// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.BaseNopEntityModel, a view model of a stored entity.
namespace Nop.Web.Framework.Models;

/// <summary>
/// Represents base nopCommerce entity model
/// </summary>
public record BaseNopEntityModel : BaseNopModel
{
    public virtual int Id { get; set; }
}
