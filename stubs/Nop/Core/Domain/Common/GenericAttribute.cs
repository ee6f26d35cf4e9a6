// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Common.GenericAttribute (a key/value attached to an entity).
namespace Nop.Core.Domain.Common;

public class GenericAttribute : BaseEntity
{
    public int EntityId { get; set; }
    public string KeyGroup { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
    public int StoreId { get; set; }
    public DateTime? CreatedOrUpdatedDateUTC { get; set; }
}
