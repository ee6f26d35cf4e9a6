// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Validators.BaseNopValidator, the base of model validators.
using FluentValidation;

namespace Nop.Web.Framework.Validators;

/// <summary>
/// Base class for validators
/// </summary>
public abstract class BaseNopValidator<TModel> : AbstractValidator<TModel>
{
}
