// Stand-in for nopCommerce 4.70: Nop.Core.BaseEntity, the base of every stored entity.
namespace Nop.Core;

/// <summary>
/// Base class for entities
/// </summary>
public abstract class BaseEntity
{
    /// <summary>
    /// Gets or sets the entity identifier
    /// </summary>
    public int Id { get; set; }
}
