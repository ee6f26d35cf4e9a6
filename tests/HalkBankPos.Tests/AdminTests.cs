/*
 * Exercises the plug-in's admin pages over HTTP as the store owner uses them: the configure page
 * and its save, the instalment-rate pages, the bank-record grid with its filters, the admin menu
 * links and the order-page widget. Form pages are fetched first so their antiforgery token can be
 * posted back. Orders and bank records go into the store straight through its services. The
 * StoreFixture is shared by every test in the class, so the record-grid test compares counts with
 * the service rather than with fixed numbers.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Nop.Core.Domain.Orders;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Orders;
using static HalkBankPos.Tests.StoreFixture;

namespace HalkBankPos.Tests;

/// <summary>The plug-in's admin pages as the store owner uses them</summary>
public class AdminTests(StoreFixture store) : IClassFixture<StoreFixture>
{
    private const string Configure = "Admin/HalkBankConfigure/Configure";
    private readonly HttpClient _admin = store.Client();

    private async Task<(string Page, string Token)> ConfigurePageAsync()
    {
        var page = await _admin.GetStringAsync(Configure);
        // The hidden __RequestVerificationToken from the rendered form has to be sent back with a
        // save post.
        return (page, Inputs(page)["__RequestVerificationToken"]);
    }

    private async Task<JsonElement[]> GridAsync(string url, params (string, string)[] filters)
    {
        // Start 0 and Length 15 ask for the first page: with the search model shown, Page is 0 /
        // 15 + 1 = 1 and PageSize is 15, so at most 15 rows come back. Filter fields are spliced
        // in after these two.
        var response = await _admin.PostAsync(url, Form([("Start", "0"), ("Length", "15"), .. filters]));
        using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
        // Each row is cloned because the JsonDocument is disposed when the method returns, and
        // elements of a disposed document can no longer be read.
        return json.RootElement.GetProperty("Data").EnumerateArray().Select(e => e.Clone()).ToArray();
    }

    /// <summary>
    /// The bank record is tied to the order by OrderNumber = OrderGuid. A null email gives an order
    /// with no record, which the widget test needs.
    /// </summary>
    private async Task<Order> OrderWithRecordAsync(string email, string transactionId = null)
    {
        var order = new Order { OrderGuid = Guid.NewGuid(), CustomerId = 1, AuthorizationTransactionId = transactionId };
        await store.Get<IOrderService>().InsertOrderAsync(order);
        // The Id is known only after the insert, so the custom number follows it. For example, Id
        // 7 gives "ORD-7", which the order-number filter is searched with.
        order.CustomOrderNumber = "ORD-" + order.Id;
        if (email != null)
        {
            var record = new HalkBankPosOrder { Email = email, OrderNumber = order.OrderGuid, CustomerId = 1, TotalAmount = 1234.5m };
            record.MarkAsCreated();
            await store.Get<IHalkBankOrderService>().InsertBankOrder(record);
        }
        return order;
    }

    [Fact]
    public async Task Configure_page_opens_from_the_start_page_with_the_stored_values_and_the_currencies()
    {
        await store.SettingsAsync(s => s.ClientId = "CLIENT-SHOWN");
        var start = await _admin.GetStringAsync("Admin");
        Assert.Contains($"class=\"configure\" href=\"/{Configure}\"", start);

        var (page, _) = await ConfigurePageAsync();

        Assert.Contains("value=\"CLIENT-SHOWN\"", page);
        Assert.Contains(">US Dollar</option>", page);
    }

    [Fact]
    public async Task Configure_save_stores_the_posted_values()
    {
        var (_, token) = await ConfigurePageAsync();

        // Numbers are posted in invariant form, so "12.5" has to be stored as 12.5m and "true" as
        // true.
        var response = await _admin.PostAsync(Configure, Form(("__RequestVerificationToken", token), ("save", ""),
            ("ClientId", "700100000"), ("Name", "HALKAPI"), ("Password", "HALK1234"), ("StoreKey", "TEST1234"),
            ("StoreTypeId", "20"), ("LiveUrl", "http://bank/fim/api"), ("ThreeDUrl", "http://bank/fim/est3Dgate"),
            ("AdditionalFee", "12.5"), ("AdditionalFeePercentage", "true"), ("IsInstallment", "true"),
            ("MaxInstallment", "6"), ("ProcessModeId", "0"), ("CurrencyId", "2")));

        Assert.Contains("The plugin has been saved.", await response.Content.ReadAsStringAsync());
        var settings = await store.SettingsAsync();
        Assert.Equal(("700100000", "HALKAPI", "HALK1234", "TEST1234", 20), (settings.ClientId, settings.Name, settings.Password, settings.StoreKey, settings.StoreTypeId));
        Assert.Equal(("http://bank/fim/api", "http://bank/fim/est3Dgate"), (settings.LiveUrl, settings.ThreeDUrl));
        Assert.Equal((12.5m, true, true, 6, 0, 2), (settings.AdditionalFee, settings.AdditionalFeePercentage, settings.IsInstallment, settings.MaxInstallment, settings.ProcessModeId, settings.CurrencyId));
    }

    [Fact]
    public async Task Configure_save_with_a_malformed_number_returns_the_invalid_form_and_saves_nothing()
    {
        var (_, token) = await ConfigurePageAsync();
        var before = (await store.SettingsAsync()).ClientId;

        var response = await _admin.PostAsync(Configure, Form(("__RequestVerificationToken", token), ("save", ""),
            ("ClientId", "NOT-SAVED"), ("AdditionalFee", "abc")));

        // A rejected form comes back as 200 with the validation summary rather than as a redirect,
        // and the posted "NOT-SAVED" ClientId must not reach the settings.
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Contains("validation-summary-errors", await response.Content.ReadAsStringAsync());
        Assert.Equal(before, (await store.SettingsAsync()).ClientId);
    }

    [Fact]
    public async Task Instalment_rates_are_listed_added_changed_and_removed()
    {
        const string path = "Admin/HalkBankInstallment/";
        Assert.Equal(HttpStatusCode.OK, (await _admin.GetAsync(path + "List")).StatusCode);

        var saved = await _admin.PostAsync(path + "Create", Form(("Installment", "4"), ("Rate", "7.5"), ("save", "")));
        Assert.EndsWith(path + "List", saved.Headers.Location!.OriginalString);
        var kept = await _admin.PostAsync(path + "Create", Form(("Installment", "8"), ("Rate", "12"), ("save-continue", "")));
        var edit = kept.Headers.Location!.OriginalString;
        Assert.Contains(path + "Edit", edit);
        // Splitting on '/' and '=' finds the id whether the edit URL ends in "Edit/5" or in
        // "Edit?id=5"; both give "5".
        var id = edit.Split('/', '=').Last();
        Assert.Contains("value=\"8\"", await _admin.GetStringAsync(edit));

        var changed = await _admin.PostAsync(path + "Edit", Form(("Id", id), ("Installment", "8"), ("Rate", "14"), ("save-continue", "")));
        Assert.Equal(edit, changed.Headers.Location!.OriginalString);
        var rows = (await GridAsync(path + "InstallmentGridList")).Select(r => (r.GetProperty("Installment").GetInt32(), r.GetProperty("Rate").GetDecimal()));
        // This ordered list expects these two to be the only rates in this class's store, listed
        // in the order they were added.
        Assert.Equal([(4, 7.5m), (8, 14m)], rows);

        // A plain GET to Delete must leave both rates, as the count after it shows. Only the POST
        // that carries a token from the list page removes one.
        await _admin.GetAsync(path + "Delete?id=" + id);
        Assert.Equal(2, (await GridAsync(path + "InstallmentGridList")).Length);
        var token = Inputs(await _admin.GetStringAsync(path + "List"))["__RequestVerificationToken"];
        await _admin.PostAsync(path + "Delete?id=" + id, Form(("__RequestVerificationToken", token)));
        Assert.Single(await GridAsync(path + "InstallmentGridList"));
    }

    [Fact]
    public async Task Bank_records_are_listed_all_by_email_and_by_order_number()
    {
        await OrderWithRecordAsync("first@example.com");
        await OrderWithRecordAsync("first@example.com");
        var order = await OrderWithRecordAsync("second@example.com");
        var records = store.Get<IHalkBankOrderService>();

        const string list = "Admin/HalkBankOrder/BankOrderList";
        Assert.Equal(HttpStatusCode.OK, (await _admin.GetAsync("Admin/HalkBankOrder/List")).StatusCode);
        // The grid is compared with the service's own count, not with 3, because other tests in
        // the class also add bank records to the shared store.
        Assert.Equal((await records.GetBankOrderList()).Count, (await GridAsync(list)).Length);
        Assert.Equal(2, (await GridAsync(list, ("SearchCustomerEmail", "first@example.com"))).Length);
        var found = Assert.Single(await GridAsync(list, ("SearchOrderNumber", order.CustomOrderNumber)));
        Assert.Equal("second@example.com", found.GetProperty("Email").GetString());
        Assert.Equal("John Smith", found.GetProperty("CustomerName").GetString());
        Assert.Empty(await GridAsync(list, ("SearchOrderNumber", "ORD-NONE")));
    }

    [Fact]
    public async Task Admin_menu_links_open_the_configure_page_and_the_records_list()
    {
        var start = await _admin.GetStringAsync("Admin");
        // The menu is the text from the admin-menu list up to the next h2 heading. The lazy .*?
        // with Singleline spans line breaks but stops at the first such end.
        var menu = Regex.Match(start, "<ul id=\"admin-menu\">.*?</ul>\\s*<h2>", RegexOptions.Singleline).Value;
        var links = Regex.Matches(menu, "href=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();

        Assert.Contains("name=\"ClientId\"", await _admin.GetStringAsync(Assert.Single(links, l => l.Contains("HalkBankConfigure"))));
        Assert.Contains("bankorder-grid", await _admin.GetStringAsync(Assert.Single(links, l => l.Contains("HalkBankOrder"))));
    }

    [Fact]
    public async Task Order_page_shows_the_bank_widget_only_for_an_order_with_a_bank_record()
    {
        var paid = await OrderWithRecordAsync("widget@example.com", "TX-42");
        var other = await OrderWithRecordAsync(null, "TX-43");

        var page = await _admin.GetStringAsync($"Admin/Order/Edit/{paid.Id}");
        // The expected amount is formatted with the test's current culture, for example "1,234.50"
        // under en-US, so the page has to render with the same culture.
        Assert.Contains($"class=\"halkbank-amount\">{1234.5m:N2}<", page);
        Assert.Contains("class=\"halkbank-transaction\">TX-42<", page);
        Assert.DoesNotContain("halkbank-order", await _admin.GetStringAsync($"Admin/Order/Edit/{other.Id}"));
    }
}
