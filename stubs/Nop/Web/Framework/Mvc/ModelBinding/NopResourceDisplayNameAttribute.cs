// Stand-in for nopCommerce 4.70: NopResourceDisplayNameAttribute, a display name read from the locale resources.
using System.ComponentModel;
using Nop.Core.Infrastructure;
using Nop.Services.Localization;

namespace Nop.Web.Framework.Mvc.ModelBinding;

public class NopResourceDisplayNameAttribute : DisplayNameAttribute
{
    public NopResourceDisplayNameAttribute(string resourceKey) : base(resourceKey)
    {
    }

    public override string DisplayName =>
        EngineContext.Resolve<ILocalizationService>().GetResourceAsync(DisplayNameValue).GetAwaiter().GetResult();
}
