// Stand-in for nopCommerce 4.70: Nop.Web.Framework.Validators' WithMessageAwait and IsCreditCard rule extensions.
using FluentValidation;

namespace Nop.Web.Framework.Validators;

/// <summary>
/// Validator extensions
/// </summary>
public static class ValidatorExtensions
{
    /// <summary>
    /// Sets the rule's message to the text the task gives
    /// </summary>
    public static IRuleBuilderOptions<T, TProperty> WithMessageAwait<T, TProperty>(this IRuleBuilderOptions<T, TProperty> rule,
        Task<string> errorMessage)
    {
        return rule.WithMessage(errorMessage.GetAwaiter().GetResult());
    }

    /// <summary>
    /// Checks that the text is a card number (digits passing the Luhn check; spaces and dashes allowed)
    /// </summary>
    public static IRuleBuilderOptions<T, string> IsCreditCard<T>(this IRuleBuilder<T, string> ruleBuilder)
    {
        return ruleBuilder.CreditCard();
    }
}
