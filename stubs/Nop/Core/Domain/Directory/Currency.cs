// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Directory.Currency.
namespace Nop.Core.Domain.Directory;

public class Currency : BaseEntity
{
    public string Name { get; set; }
    public string CurrencyCode { get; set; }
    // units of this currency for one unit of the primary currency
    public decimal Rate { get; set; }
}
