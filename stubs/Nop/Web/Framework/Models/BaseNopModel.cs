// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Models.BaseNopModel, the base of view models.
namespace Nop.Web.Framework.Models;

/// <summary>
/// Represents base nopCommerce model
/// </summary>
public record BaseNopModel
{
}
