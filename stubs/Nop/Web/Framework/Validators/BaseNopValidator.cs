// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Validators' BaseNopValidator and its WithMessageAwait and IsCreditCard rule extensions.
using FluentValidation;

namespace Nop.Web.Framework.Validators;

/// <summary>
/// The real BaseNopValidator adds more members; this stub adds none.
/// </summary>
public abstract class BaseNopValidator<TModel> : AbstractValidator<TModel>
{
}

public static class ValidatorExtensions
{
    public static IRuleBuilderOptions<T, TProperty> WithMessageAwait<T, TProperty>(this IRuleBuilderOptions<T, TProperty> rule,
        Task<string> errorMessage) => rule.WithMessage(errorMessage.GetAwaiter().GetResult());

    public static IRuleBuilderOptions<T, string> IsCreditCard<T>(this IRuleBuilder<T, string> ruleBuilder) =>
        ruleBuilder.CreditCard();
}
