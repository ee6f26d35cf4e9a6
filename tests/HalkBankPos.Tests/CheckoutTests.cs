/*
 * These tests run the plug-in's checkout through the store program's HTTP endpoints, using a
 * shopper client whose cookies carry one session from request to request. They check the stored
 * bank records, the instalment totals, the page assets and the placed order. Tests in this class
 * share one store, and test parallelization is turned off, so each test that changes settings or
 * rate rows puts them back in a finally block. Later tests depend on that clean-up. For example,
 * the single-payment test expects only the 1-instalment option for a Halkbank credit card, which
 * would not hold if another test's rates were left behind.
 */
using System.Net;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.Payments;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Configuration;
using Nop.Services.Orders;
using Nop.Services.Payments;
using static HalkBankPos.Tests.StoreFixture;

namespace HalkBankPos.Tests;

/// <summary>The shopper's payment step: card form, bank record, assets, instalments, order placing</summary>
public class CheckoutTests(StoreFixture store) : IClassFixture<StoreFixture>
{
    // seeded products: 1 Laptop 25000 (Computers), 2 Keyboard 1500 (Computers), 3 Novel 250 (Books)
    private IHalkBankOrderService Records => store.Get<IHalkBankOrderService>();

    /// <summary>
    /// Inserts a general instalment rate and returns the row, so that the caller can later delete
    /// that same row in its finally block.
    /// </summary>
    private async Task<HalkBankInstallment> RateAsync(int installment, decimal rate)
    {
        var row = new HalkBankInstallment { Installment = installment, Rate = rate };
        await Records.InsertInstallment(row);
        return row;
    }

    /// <summary>
    /// Asks the store for the instalment options of a card prefix and reduces the JSON reply to
    /// (instalment count, total) pairs. The pairs keep the reply's order, so assertions compare
    /// whole ordered lists.
    /// </summary>
    private static async Task<List<(int Installment, decimal Total)>> BinControlAsync(HttpClient shopper, string bin)
    {
        using var json = JsonDocument.Parse(await shopper.GetStringAsync($"HalkBankPos/BinControl?binNumber={bin}"));
        return json.RootElement.GetProperty("InstallmentItems").EnumerateArray()
            .Select(i => (i.GetProperty("Installment").GetInt32(), i.GetProperty("TotalAmountValue").GetDecimal())).ToList();
    }

    /// <summary>
    /// Each row breaks one card rule and leaves the other fields valid. A null year falls back to
    /// the default in Card, which is two years ahead and so not expired.
    /// </summary>
    [Theory]
    [InlineData("", "5400610000000001", "123", "12", null, "Enter the cardholder name.")]
    [InlineData("John Smith", "", "123", "12", null, "Enter the card number.")]
    [InlineData("John Smith", "5400610000000001", "", "12", null, "Enter the card code.")]
    [InlineData("John Smith", "5400610000000001", "123", "", null, "Enter the expiry month.")]
    [InlineData("John Smith", "5400610000000001", "123", "12", "", "Enter the expiry year.")]
    [InlineData("John Smith", "5400610000000002", "123", "12", null, "The card number is not valid.")]
    [InlineData("John Smith", "5400610000000001", "12a", "12", null, "The card code is not valid.")]
    [InlineData("John Smith", "5400610000000001", "123", "01", "2020", "The card has expired.")]
    public async Task Card_form_gives_the_message_of_each_broken_rule(string name, string number, string cvv, string month, string year, string message)
    {
        // The cart holds only product 3, the 250 Novel.
        var shopper = await store.ShopperAsync(3);
        var response = await shopper.PostAsync("checkout/paymentinfo", Form(Card(name, number, cvv, month, year)));

        // A rejected card form is shown again with a 200 status and the message. It is not a
        // redirect.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains(message, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Payment_step_shows_the_total_and_inserts_one_bank_record_then_updates_it()
    {
        var shopper = await store.ShopperAsync(3);
        // The count is taken first, because other tests in this class also insert bank records
        // into the same store.
        var count = (await Records.GetBankOrderList()).Count;

        // The total is formatted with N2 in the test's current culture, so it matches the page
        // only when both use the same culture.
        Assert.Contains(250m.ToString("N2"), await shopper.GetStringAsync("checkout/paymentinfo"));
        await shopper.PostAsync("cart/add", Form(("productId", "2")));
        // The second visit happens after the 1500 Keyboard is added, so the cart total is now 250
        // + 1500 = 1750.
        await shopper.GetStringAsync("checkout/paymentinfo");

        var records = await Records.GetBankOrderList();
        // Two visits add one record, not two. The second visit updates the record the first one
        // created.
        Assert.Equal(count + 1, records.Count);
        Assert.Equal(1750m, records.MaxBy(r => r.Id).TotalAmount);
    }

    [Fact]
    public async Task Assets_are_on_the_checkout_page_only_and_only_while_the_method_is_active()
    {
        var shopper = await store.ShopperAsync(3);
        Assert.Contains("/Plugins/Payments.HalkBankPos/Content/credicart.css", await shopper.GetStringAsync("checkout/paymentinfo"));
        Assert.Contains("/Plugins/Payments.HalkBankPos/Scripts/vue.min.js", await shopper.GetStringAsync("checkout/paymentinfo"));
        Assert.Equal(HttpStatusCode.OK, (await shopper.GetAsync("Plugins/Payments.HalkBankPos/Scripts/vue.min.js")).StatusCode);
        // The cart page must not load the script, because it is only added on the payment step.
        Assert.DoesNotContain("vue.min.js", await shopper.GetStringAsync("cart/"));

        var settingService = store.Get<ISettingService>();
        var paymentSettings = await settingService.LoadSettingAsync<PaymentSettings>();
        // Clearing the active methods switches the plug-in off for the whole store, so the finally
        // block adds it back. Without that, every later test in this class would lose the payment
        // method.
        paymentSettings.ActivePaymentMethodSystemNames.Clear();
        await settingService.SaveSettingAsync(paymentSettings);
        try
        {
            Assert.DoesNotContain("vue.min.js", await shopper.GetStringAsync("checkout/paymentinfo"));
        }
        finally
        {
            paymentSettings.ActivePaymentMethodSystemNames.Add(HalkBankPosDefault.SystemName);
            await settingService.SaveSettingAsync(paymentSettings);
        }
    }

    [Fact]
    public async Task Halkbank_credit_card_gets_the_stored_rates_or_the_category_rates_when_any_exist()
    {
        await store.SettingsAsync(s => s.IsInstallment = true);
        // The expected totals come from these rates. 3 instalments at 5 give 250 * 1.05 = 262.50,
        // and 6 instalments at 10 give 250 * 1.10 = 275. The 1-instalment option stays at 250.
        var rates = new[] { await RateAsync(3, 5), await RateAsync(6, 10) };
        var categoryRate = new HalkBankCategoryInstallment { CategoryId = 2, Installment = 9, Rate = 12 };
        try
        {
            var shopper = await store.ShopperAsync(3);
            Assert.Equal([(1, 250m), (3, 262.50m), (6, 275m)], await BinControlAsync(shopper, "540061"));

            await Records.InsertCategoryInstallment(categoryRate);
            // Once any category row exists, the general 3 and 6 rows drop out of the reply. Only
            // the single payment and the category's 9 instalments at 12 remain, which gives 250 *
            // 1.12 = 280.
            Assert.Equal([(1, 250m), (9, 280m)], await BinControlAsync(shopper, "540061"));
        }
        finally
        {
            foreach (var rate in rates)
                await Records.DeleteInstallment(rate);
            // The category row gets an Id only if its insert ran, so the delete is skipped when
            // the test failed before that point.
            if (categoryRate.Id > 0)
                await Records.DeleteCategoryInstallment(categoryRate);
        }
    }

    [Theory]
    [InlineData("454360", true)] // another bank's credit card
    [InlineData("415565", true)] // Halkbank debit card
    [InlineData("540061", false)] // instalments off
    public async Task Other_cards_or_instalments_off_get_the_single_payment_only(string bin, bool instalments)
    {
        // Only the third row turns instalments off. The other two keep them on and still expect
        // one option, because their card prefixes are not a Halkbank credit card.
        await store.SettingsAsync(s => s.IsInstallment = instalments);
        var rate = await RateAsync(3, 5);
        try
        {
            var shopper = await store.ShopperAsync(3);
            Assert.Equal([(1, 250m)], await BinControlAsync(shopper, bin));
        }
        finally
        {
            await Records.DeleteInstallment(rate);
        }
    }

    [Fact]
    public async Task Payment_info_takes_the_chosen_instalments_total()
    {
        await store.SettingsAsync(s => s.IsInstallment = true);
        var rate = await RateAsync(3, 5);
        try
        {
            var shopper = await store.ShopperAsync(3);
            // The steps run in this order. Opening the page creates the bank record, the prefix
            // query computes the totals, and the post then picks 3 instalments from them.
            await shopper.GetStringAsync("checkout/paymentinfo");
            await BinControlAsync(shopper, "540061");
            await shopper.PostAsync("checkout/paymentinfo", Form([.. Card(), ("NumberOfInstallment", "3")]));

            var order = (await store.Get<IOrderService>().SearchOrdersAsync()).First();
            var record = await Records.GetBankOrderGuidId(order.OrderGuid);
            Assert.Equal(3, record.Installment);
            // The chosen 3-instalment total is 250 * 1.05 = 262.50.
            Assert.Equal(262.50m, record.PaymentAmount);
            // The stored payment info must not hold the full card number, and its CVV is written
            // as three asterisks.
            Assert.DoesNotContain("5400610000000001", record.PaymentInfo);
            Assert.Contains("\"CreditCardCvv2\":\"***\"", record.PaymentInfo);
        }
        finally
        {
            await Records.DeleteInstallment(rate);
        }
    }

    [Theory]
    [InlineData(50, false, 50)]
    [InlineData(10, true, 25)]
    public async Task Order_is_placed_pending_with_the_fixed_or_percentage_fee(decimal fee, bool percentage, decimal expected)
    {
        var shopper = await store.ShopperAsync(3);
        // With a percentage fee, 10 % of the 250 cart is 25. A fixed fee adds 50 as it stands.
        await store.SettingsAsync(s => { s.AdditionalFee = fee; s.AdditionalFeePercentage = percentage; });
        try
        {
            await shopper.GetStringAsync("checkout/paymentinfo");
            var response = await shopper.PostAsync("checkout/paymentinfo", Form(Card()));

            // A valid card does not finish the payment here. It redirects to the 3D payment step
            // and leaves the order pending.
            Assert.EndsWith("/HalkBankPos/ThreeDPayment", response.Headers.Location?.ToString());
            var order = (await store.Get<IOrderService>().SearchOrdersAsync()).First();
            Assert.Equal(PaymentStatus.Pending, order.PaymentStatus);
            Assert.Equal(expected, order.PaymentMethodAdditionalFeeInclTax);
            Assert.Equal(250m + expected, order.OrderTotal);
        }
        finally
        {
            // Both fee settings are reset, so later orders in this class carry no fee.
            await store.SettingsAsync(s => { s.AdditionalFee = 0; s.AdditionalFeePercentage = false; });
        }
    }

    [Fact]
    public async Task Unsupported_operations_answer_their_errors()
    {
        var method = await store.Get<IPaymentPluginManager>().LoadPluginBySystemNameAsync(HalkBankPosDefault.SystemName);

        // The plug-in answers each of these requests with exactly one error message.
        Assert.Equal(["Capture method not supported"], (await method.CaptureAsync(new CapturePaymentRequest())).Errors);
        Assert.Equal(["Void method not supported"], (await method.VoidAsync(new VoidPaymentRequest())).Errors);
        Assert.Equal(["Recurring payment not supported"], (await method.ProcessRecurringPaymentAsync(new ProcessPaymentRequest())).Errors);
        Assert.Equal(["Recurring payment not supported"], (await method.CancelRecurringPaymentAsync(new CancelRecurringPaymentRequest())).Errors);
    }
}
