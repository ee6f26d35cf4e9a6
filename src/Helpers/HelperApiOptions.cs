/*
 * Static helpers for the payment flow: one reads the current customer's cart for the current
 * store, totals it and converts the total into a currency; two format card expiry parts; one
 * returns a Base64 SHA-1 digest. The methods share no state and can be called in any order. The
 * total helper returns the cart it loaded, so callers can reuse it without fetching it again.
 */
using Iyzipay.Model;
using Iyzipay.Request;
using Nop.Core.Domain.Orders;
using Nop.Services.Directory;
using Nop.Services.Orders;
using Nop.Plugin.Payments.HalkBankPos;
using Options = Iyzipay.Options;
using System.Security.Cryptography;
using System.Text;

namespace Nop.Plugin.Payments.HalkBankPos.Helpers
{
    public static class HelperApiOptions
    {
        /// <summary>
        /// The tuple holds the converted total and the cart list that the total was computed from.
        /// </summary>
        public static async Task<(decimal, List<ShoppingCartItem>)> GetOrderTotalAsync(
            IShoppingCartService shoppingCartService,
             Nop.Core.IWorkContext workContext,
            Nop.Core.IStoreContext storeContext,
            IOrderTotalCalculationService orderTotalCalculationService,
            ICurrencyService currencyService,
             HalkBankPosSettings paymentPosSettings)
        {
            var shoppingCart = (await shoppingCartService.GetShoppingCartAsync(await workContext.GetCurrentCustomerAsync(),
                 ShoppingCartType.ShoppingCart, (await storeContext.GetCurrentStoreAsync()).Id)).ToList();

            // Only the cart total is kept from the calculation result. It is null when no total
            // can be computed, and the code then takes the zero branch below.
            var (shoppingCartTotal, _, _, _, _, _) = await orderTotalCalculationService.GetShoppingCartTotalAsync(shoppingCart);

            var currency =  await currencyService.GetCurrencyByIdAsync(paymentPosSettings.CurrencyId);

            var customerCurrency = await workContext.GetWorkingCurrencyAsync();

            var total = 0.0M;

            if (shoppingCartTotal.HasValue)
            {
                // A positive configured CurrencyId converts to that configured currency. Zero or a
                // negative value falls back to the customer's working currency, and the currency
                // looked up above goes unused.
                if (paymentPosSettings.CurrencyId > 0)
                {
                    total = await currencyService.ConvertFromPrimaryStoreCurrencyAsync(shoppingCartTotal.Value, currency);
                }
                else
                {
                    total = await currencyService.ConvertFromPrimaryStoreCurrencyAsync(shoppingCartTotal.Value, customerCurrency);
                }

                // Rounding to two decimals happens only here. For example, 1234.5678 becomes
                // 1234.57.
                return (Math.Round(total, 2), shoppingCart);
            }

            // When there is no cart total, the result is 0 and the cart is still returned.
            return (total, shoppingCart);
        }

        public static string EncodeExpireMonth(int month)
        {
            // Single-digit months are zero-padded: 3 becomes "03", and 12 stays "12".
            return month.ToString().Length == 1 ? "0" + month : month.ToString();
        }
        public static string EncodeExpireYear(int year)
        {
            // The year must have exactly four digits: 2025 is accepted, while 25 or 99 throws.
            if (year.ToString().Length != 4)
                throw new ArgumentException("The length of the year is not 4.", "year");

            // Only the last two digits are kept, so 2025 becomes "25".
            return year.ToString().Substring(2);
        }
        [Obsolete("Obsolete")]
        public static string ComputeSha1Hash(string rawData)
        {
            // The data is hashed with SHA-1, and the digest is returned in Base64.
            SHA1 sha1 = new SHA1CryptoServiceProvider();

            // ISO-8859-9 is the Turkish code page. Changing the encoding changes the bytes for
            // non-ASCII characters and therefore changes the hash. It comes from the code-page provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            byte[] byteData = Encoding.GetEncoding("ISO-8859-9").GetBytes(rawData);
            byte[] hashData = sha1.ComputeHash(byteData);

            return Convert.ToBase64String(hashData);
        }

    }
}
