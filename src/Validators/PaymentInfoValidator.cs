/*
 * Validates the card form posted at checkout, returning a localized message for each failing rule.
 * Card number, code, holder name, expiry month and year must be present; the number must pass a
 * credit card check and the code must be 3 or 4 digits.
 */
using System;
using FluentValidation;
using Nop.Plugin.Payments.HalkBankPos.Models;
using Nop.Services.Localization;
using Nop.Web.Framework.Validators;

namespace Nop.Plugin.Payments.HalkBankPos.Validators;

public class PaymentInfoValidator : BaseNopValidator<PaymentInfoModel>
{
  public PaymentInfoValidator(ILocalizationService localizationService)
  {
    RuleFor(x => x.CardNumber).NotEmpty().WithMessageAwait(localizationService.GetResourceAsync("Payment.CardNumber.Required"));

    RuleFor(x => x.CardCode).NotEmpty().WithMessageAwait(localizationService.GetResourceAsync("Payment.CardCode.Required"));
    RuleFor(x => x.CardholderName).NotEmpty().WithMessageAwait(localizationService.GetResourceAsync("Payment.CardholderName.Required"));
    RuleFor(x => x.CardNumber).IsCreditCard().WithMessageAwait(localizationService.GetResourceAsync("Payment.CardNumber.Wrong"));
    RuleFor(x => x.CardCode).Matches("^[0-9]{3,4}$")
      .WithMessageAwait(localizationService.GetResourceAsync("Payment.CardCode.Wrong"));

    RuleFor(x => x.ExpireMonth).NotEmpty().WithMessageAwait(localizationService.GetResourceAsync("Payment.ExpireMonth.Required"));
    RuleFor(x => x.ExpireYear).NotEmpty().WithMessageAwait(localizationService.GetResourceAsync("Payment.ExpireYear.Required"));

    // Passes when either part is empty, leaving that case to the required rules above. The card
    // stays valid through its whole expiry month: for month 5 the cutoff is the 1st of month 6,
    // and for month 12 AddMonths rolls over to January of the next year; only a cutoff already in
    // the past fails.
    RuleFor(x => x.ExpireMonth).Must((x, context) =>
    {
      if (string.IsNullOrEmpty(x.ExpireYear) || string.IsNullOrEmpty(x.ExpireMonth))
        return true;

      var expirationDate = new DateTime(int.Parse(x.ExpireYear), int.Parse(x.ExpireMonth), 1).AddMonths(1);
      if (expirationDate < DateTime.Now)
        return false;

      return true;
    }).WithMessageAwait(localizationService.GetResourceAsync("Payment.ExpirationDate.Expired"));
  }
}
