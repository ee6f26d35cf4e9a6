// Stand-in for nopCommerce 4.70: Nop.Core.Domain.Localization.Language.
namespace Nop.Core.Domain.Localization;

public class Language : BaseEntity
{
    public string Name { get; set; }
    public string UniqueSeoCode { get; set; }
}
