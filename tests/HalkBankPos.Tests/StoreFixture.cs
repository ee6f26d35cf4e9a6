using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core;
using Nop.Plugin.Payments.HalkBankPos;
using Nop.Services.Configuration;
using Nop.Services.Orders;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HalkBankPos.Tests;

/// <summary>
/// The store program as it starts with the plug-in installed and active; a fresh store per test class
/// </summary>
public class StoreFixture : WebApplicationFactory<Nop.Web.Program>
{
    public T Get<T>() => Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    public HttpClient Client() =>
        CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });

    /// <summary>A new shopper (session) whose cart holds the products; the store's one customer gets an empty cart first</summary>
    public async Task<HttpClient> ShopperAsync(params int[] productIds)
    {
        await Get<IShoppingCartService>().ClearShoppingCartAsync(await Get<IWorkContext>().GetCurrentCustomerAsync(), 0);
        var client = Client();
        foreach (var id in productIds)
            await client.PostAsync("cart/add", Form(("productId", id.ToString())));
        return client;
    }

    public async Task<HalkBankPosSettings> SettingsAsync(Action<HalkBankPosSettings> change = null)
    {
        var settingService = Get<ISettingService>();
        var settings = await settingService.LoadSettingAsync<HalkBankPosSettings>();
        if (change != null)
        {
            change(settings);
            await settingService.SaveSettingAsync(settings);
        }
        return settings;
    }

    /// <summary>The payment step's card fields; the defaults are a good Halkbank credit card</summary>
    public static (string, string)[] Card(string name = "John Smith", string number = "5400610000000001", string cvv = "123",
        string month = "12", string year = null) =>
        [("cardName", name), ("cardNumber", number), ("cardCvv", cvv), ("cardMonth", month), ("cardYear", year ?? (DateTime.Now.Year + 2).ToString())];

    public static FormUrlEncodedContent Form(params (string Key, string Value)[] fields) =>
        new(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)));

    /// <summary>The named inputs of a page's form (hidden fields, antiforgery token)</summary>
    public static Dictionary<string, string> Inputs(string html) =>
        Regex.Matches(html, "<input[^>]*?name=\"([^\"]+)\"[^>]*?value=\"([^\"]*)\"")
            .GroupBy(m => m.Groups[1].Value)
            .ToDictionary(g => g.Key, g => WebUtility.HtmlDecode(g.First().Groups[2].Value));
}
