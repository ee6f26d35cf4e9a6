/*
 * Runs card payments end to end between the store and the EstPos bank program, which BankFixture
 * serves on a real loopback port so that the plug-in's calls reach it. Before each test,
 * InitializeAsync writes the merchant credentials and both bank URLs into the store's settings.
 * PlaceOrderAsync takes a shopper to the signed gate form, GateAsync posts that form to the bank
 * and reads back the answer and the store path it targets, and PayAsync sends the answer through
 * the shopper's client. The tests then alter or re-sign that answer and check the order's status,
 * notes, mails, cart and refund.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Services.Messages;
using Nop.Services.Orders;
using static HalkBankPos.Tests.StoreFixture;

namespace HalkBankPos.Tests;

/// <summary>The bank stand-in on a real port, which the plug-in calls through its LiveUrl</summary>
public class BankFixture : WebApplicationFactory<EstPos.Program>
{
    public BankFixture()
    {
        UseKestrel(options => options.Listen(IPAddress.Loopback, 0));
        StartServer();
        Url = Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
    }

    public string Url { get; }
}

/// <summary>Card payments end to end: payment step, 3D gate, the bank's answer, refund</summary>
public class BankTests(StoreFixture store, BankFixture bank) : IClassFixture<StoreFixture>, IClassFixture<BankFixture>, IAsyncLifetime
{
    private const string StoreKey = "TEST1234";

    /// <summary>
    /// Both URLs are built from bank.Url, which is known only once the bank server runs, so they
    /// are written before each test rather than by the store fixture.
    /// </summary>
    public Task InitializeAsync() => store.SettingsAsync(s =>
    {
        s.ClientId = "700100000";
        s.StoreKey = StoreKey;
        s.Name = "HALKAPI";
        s.Password = "HALK1234";
        s.ThreeDUrl = bank.Url + "/fim/est3Dgate";
        s.LiveUrl = bank.Url + "/fim/api";
    });

    public Task DisposeAsync() => Task.CompletedTask;

    /// <summary>
    /// The first order that SearchOrdersAsync returns is taken as the one the test just placed.
    /// </summary>
    private async Task<Order> NewestOrderAsync() => (await store.Get<IOrderService>().SearchOrdersAsync()).First();

    /// <summary>Payment step, instalments, order placed: the shopper and the signed form bound for the 3D gate</summary>
    private async Task<(HttpClient Shopper, Dictionary<string, string> GateForm)> PlaceOrderAsync()
    {
        var shopper = await store.ShopperAsync(3);
        await shopper.GetStringAsync("checkout/paymentinfo");
        await shopper.GetStringAsync("HalkBankPos/BinControl?binNumber=540061");
        var placed = await shopper.PostAsync("checkout/paymentinfo", Form([.. Card(), ("NumberOfInstallment", "1")]));
        Assert.EndsWith("/HalkBankPos/ThreeDPayment", placed.Headers.Location!.ToString());

        var page = await shopper.GetStringAsync("HalkBankPos/ThreeDPayment");
        Assert.Contains($"action=\"{bank.Url}/fim/est3Dgate\"", page);
        return (shopper, Inputs(page));
    }

    /// <summary>Posts the form to the gate: the store path its answer posts itself to, and the answer's fields</summary>
    private async Task<(string Path, Dictionary<string, string> Fields)> GateAsync(Dictionary<string, string> form)
    {
        // A separate client plays the browser's post to the bank, because the shopper's client
        // addresses the store.
        using var http = new HttpClient();
        var page = await (await http.PostAsync(bank.Url + "/fim/est3Dgate", new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
        // The answer page's form action names the store URL it posts to. HTML-decoding turns
        // entities such as &amp; back into characters before the text is parsed as a Uri.
        var action = WebUtility.HtmlDecode(Regex.Match(page, "action=\"([^\"]+)\"").Groups[1].Value);
        return (new Uri(action).AbsolutePath.TrimStart('/'), Inputs(page));
    }

    private async Task<(HttpClient Shopper, HttpResponseMessage Response)> PayAsync()
    {
        var (shopper, form) = await PlaceOrderAsync();
        var (path, answer) = await GateAsync(form);
        Assert.Equal("HalkBankPos/Success", path);
        // The answer is posted with the shopper's client, as the shopper's browser would post it.
        return (shopper, await shopper.PostAsync(path, new FormUrlEncodedContent(answer)));
    }

    [Fact]
    public async Task Approved_payment_marks_the_order_paid_with_note_and_mails()
    {
        var (shopper, response) = await PayAsync();

        var order = await NewestOrderAsync();
        Assert.Equal($"/checkout/completed/{order.Id}", response.Headers.Location!.OriginalString);
        Assert.Equal(PaymentStatus.Paid, order.PaymentStatus);
        Assert.False(string.IsNullOrEmpty(order.AuthorizationTransactionId));
        Assert.False(string.IsNullOrEmpty(order.AuthorizationTransactionResult));
        Assert.Empty(order.CardCvv2);
        Assert.Contains(await store.Get<IOrderService>().GetOrderNotesByOrderIdAsync(order.Id), n => n.Note == "Ödeme HalkBankası ile Alınmıştır");
        Assert.Equal(2, (await store.Get<IQueuedEmailService>().GetAllQueuedEmailsAsync()).Count(m => m.Subject.EndsWith($"Order #{order.CustomOrderNumber} paid")));
        Assert.Contains("Paid", await shopper.GetStringAsync(response.Headers.Location));
    }

    [Theory]
    [InlineData("HASH", "tampered", false, "Sayısal İmza Geçerli Değil")] // bad signature
    [InlineData("mdStatus", "0", true, "Bir Hata Oldu Yeniden Deneyiniz")] // failed 3D, signed by the bank
    [InlineData("md", "unknown", true, "Unknown 3D authentication (md).")] // authorisation declined
    public async Task Unpaid_answer_cancels_the_order_and_returns_to_the_cart(string field, string value, bool sign, string message)
    {
        var (shopper, form) = await PlaceOrderAsync();
        var (path, answer) = await GateAsync(form);
        answer[field] = value;
        // The bad-signature case posts the altered answer as it is. The other two cases re-sign
        // it, so only the changed value, not the signature, makes the store refuse payment.
        if (sign)
        {
            // HASHPARAMS lists field names separated by ':', so "x:y:" gives the value of x
            // followed by the value of y. HASH is then the base64 SHA-1 of that text plus StoreKey
            // in ISO-8859-9.
            answer["HASHPARAMSVAL"] = string.Concat(answer["HASHPARAMS"].Split(':', StringSplitOptions.RemoveEmptyEntries).Select(k => answer[k]));
            answer["HASH"] = Convert.ToBase64String(SHA1.HashData(Encoding.GetEncoding("ISO-8859-9").GetBytes(answer["HASHPARAMSVAL"] + StoreKey)));
        }

        var response = await shopper.PostAsync(path, new FormUrlEncodedContent(answer));

        Assert.Equal("/cart", response.Headers.Location!.OriginalString);
        Assert.Equal(OrderStatus.Cancelled, (await NewestOrderAsync()).OrderStatus);
        // The cart is decoded because the Turkish messages may be written into the page as HTML
        // entities.
        var cart = WebUtility.HtmlDecode(await shopper.GetStringAsync("cart/"));
        Assert.Contains("Novel", cart);
        Assert.Contains(message, cart);
    }

    [Fact]
    public async Task Failed_3D_at_the_gate_cancels_the_order_and_restores_the_cart()
    {
        var (shopper, form) = await PlaceOrderAsync();
        // Changing the amount after the store signed the form sends the gate's answer to
        // ThreeDResultFail. The store later reports that the hash does not match.
        form["amount"] = "1.00";
        var (path, answer) = await GateAsync(form);
        Assert.Equal("HalkBankPos/ThreeDResultFail", path);
        // First, a client other than the shopper's posts the answer without HASH and with an extra
        // cv2 field, and the order must stay Pending. Console output is captured to check that the
        // error details are logged without 987. Console.Out is process-wide, so it is restored in
        // finally.
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        try
        {
            await store.Client().PostAsync(path, Form([.. answer.Where(f => f.Key != "HASH").Select(f => (f.Key, f.Value)), ("cv2", "987")]));
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal(OrderStatus.Pending, (await NewestOrderAsync()).OrderStatus);
        Assert.Contains("Hata Bilgileri", log.ToString());
        Assert.DoesNotContain("987", log.ToString());

        // Only the shopper's untouched answer cancels the order and restores the cart.
        var response = await shopper.PostAsync(path, new FormUrlEncodedContent(answer));

        Assert.Equal("/cart", response.Headers.Location!.OriginalString);
        Assert.Equal(OrderStatus.Cancelled, (await NewestOrderAsync()).OrderStatus);
        var cart = await shopper.GetStringAsync("cart/");
        Assert.Contains("Novel", cart);
        Assert.Contains("the hash does not match", cart);
    }

    [Fact]
    public async Task Refund_is_approved_once_then_refused()
    {
        await PayAsync();
        var order = await NewestOrderAsync();
        var admin = store.Client();
        var refund = $"Admin/Order/Refund/{order.Id}";

        // The first refund post must mark the order Refunded; the second, on the same order, must
        // be refused with the already-refunded message.
        await admin.PostAsync(refund, null);
        Assert.Equal(PaymentStatus.Refunded, order.PaymentStatus);
        Assert.Contains("The order has been refunded", await admin.GetStringAsync($"Admin/Order/Edit/{order.Id}"));

        await admin.PostAsync(refund, null);
        Assert.Contains("The order has already been refunded.", await admin.GetStringAsync($"Admin/Order/Edit/{order.Id}"));
    }
}
