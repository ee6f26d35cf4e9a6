// Stand-in for Halkbank's virtual POS (Est 3D gate and CC5Request XML API): the 3D check, authorisations and refunds.
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace EstPos;

public class Merchant
{
    public string ClientId { get; set; } = "";
    public string StoreKey { get; set; } = "";
    public string Name { get; set; } = "";
    public string Password { get; set; } = "";
}

public class Bank
{
    private const string HashParams = "clientid:oid:mdStatus:cavv:eci:md:rnd:";

    private readonly List<Merchant> _merchants;
    private readonly object _lock = new();
    // md tokens the gate issued for a successful 3D check, and the orders the API authorised.
    private readonly Dictionary<string, IssuedMd> _mds = new();
    /// <summary>
    /// Issued md tokens and authorised orders live only in this process's memory, so they are lost
    /// when it stops, unlike the bank's own records.
    /// </summary>
    private readonly Dictionary<string, AuthorisedOrder> _orders = new();
    private long _counter;

    private class IssuedMd
    {
        public string ClientId;
        public string OrderId;
        public decimal Amount;
        public string Currency;
        public bool Used;
    }

    private class AuthorisedOrder
    {
        public string TransId;
        public bool Refunded;
    }

    public Bank(IConfiguration configuration)
    {
        _merchants = configuration.GetSection("Merchants").Get<List<Merchant>>() ?? new List<Merchant>();
    }

    // Base64 of SHA-1 over the ISO-8859-9 bytes, as the bank signs.
    public static string Hash(string data)
    {
        return Convert.ToBase64String(SHA1.HashData(Encoding.GetEncoding("ISO-8859-9").GetBytes(data)));
    }

    public async Task<IResult> GateAsync(HttpContext context)
    {
        var form = await context.Request.ReadFormAsync();
        string F(string key) => form[key].ToString();

        var clientId = F("clientid");
        var oid = F("oid");
        var amount = F("amount");
        var currency = F("currency");
        var okUrl = F("okUrl");
        var failUrl = F("failUrl");
        var taksit = F("taksit");
        var rnd = F("rnd");

        var fields = new List<KeyValuePair<string, string>>
        {
            new("oid", oid),
            new("clientid", clientId),
            new("amount", amount),
            new("currency", currency),
            new("taksit", taksit),
            new("rnd", rnd)
        };

        var merchant = _merchants.FirstOrDefault(m => m.ClientId == clientId);
        string error = null;
        if (merchant == null)
            error = "Unknown client id.";
        else if (Hash(clientId + oid + amount + okUrl + failUrl + F("islemtipi") + taksit + rnd + merchant.StoreKey) != F("hash"))
            error = "Security alert: the hash does not match.";
        else if (ParseAmount(amount) == null)
            error = "Invalid amount.";
        if (error != null)
        {
            fields.Add(new("mdStatus", "0"));
            fields.Add(new("ErrMsg", error));
            if (merchant != null)
                Sign(fields, merchant);
            return AutoPostPage(failUrl, fields);
        }

        var pan = F("pan").Replace(" ", string.Empty);
        // The card is judged only by its Luhn digit, expiry and CVV length, and the answer is
        // posted back at once. The real gate instead hands the cardholder to the issuer's 3D
        // Secure authentication, and that check decides the outcome.
        var cardError = CheckCard(pan, F("Ecom_Payment_Card_ExpDate_Month"), F("Ecom_Payment_Card_ExpDate_Year"), F("cv2"));
        // Only 1 or 0 comes out here, though the okUrl test below also accepts 2 to 4, which the
        // real gate can return.
        var mdStatus = cardError == null ? "1" : "0";
        var md = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        var xid = Convert.ToBase64String(RandomNumberGenerator.GetBytes(20));
        var cavv = cardError == null ? Convert.ToBase64String(RandomNumberGenerator.GetBytes(20)) : string.Empty;
        var eci = cardError == null ? (pan.StartsWith('4') ? "05" : "02") : string.Empty;

        if (cardError == null)
        {
            lock (_lock)
            {
                _mds[md] = new IssuedMd { ClientId = clientId, OrderId = oid, Amount = ParseAmount(amount).Value, Currency = currency };
            }
        }

        fields.AddRange(new KeyValuePair<string, string>[]
        {
            new("md", md),
            new("xid", xid),
            new("eci", eci),
            new("cavv", cavv),
            new("mdStatus", mdStatus),
            new("clientIp", context.Connection.RemoteIpAddress?.ToString() ?? string.Empty)
        });
        if (cardError != null)
        {
            fields.Add(new("mdErrorMsg", cardError));
            fields.Add(new("ErrMsg", cardError));
        }

        Sign(fields, merchant);
        return AutoPostPage(mdStatus is "1" or "2" or "3" or "4" ? okUrl : failUrl, fields);
    }

    // Signs an answer: the values of the HASHPARAMS fields it holds, then the store key.
    private static void Sign(List<KeyValuePair<string, string>> fields, Merchant merchant)
    {
        var hashParamsVal = string.Concat(HashParams.Split(':', StringSplitOptions.RemoveEmptyEntries)
            .Select(name => fields.FirstOrDefault(f => f.Key == name).Value));
        fields.Add(new("HASHPARAMS", HashParams));
        fields.Add(new("HASHPARAMSVAL", hashParamsVal));
        fields.Add(new("HASH", Hash(hashParamsVal + merchant.StoreKey)));
    }

    public async Task<IResult> ApiAsync(HttpContext context)
    {
        using var reader = new StreamReader(context.Request.Body, Encoding.UTF8);
        var body = await reader.ReadToEndAsync();
        XElement request;
        try
        {
            request = XDocument.Parse(body.Trim()).Root;
        }
        catch (XmlException)
        {
            return Declined(string.Empty, "Invalid XML request.");
        }
        if (request == null || request.Name.LocalName != "CC5Request")
            return Declined(string.Empty, "Invalid XML request.");

        string V(string name) => request.Element(name)?.Value.Trim() ?? string.Empty;
        var clientId = V("ClientId");
        var orderId = V("OrderId");

        var merchant = _merchants.FirstOrDefault(m => m.ClientId == clientId && m.Name == V("Name") && m.Password == V("Password"));
        if (merchant == null)
            return Declined(orderId, "Invalid client id, name or password.");

        var orderKey = clientId + "|" + NormaliseOrderId(orderId);
        lock (_lock)
        {
            // Only Auth and Credit are served here. The real API also takes types such as PreAuth,
            // PostAuth and Void, which this stub declines.
            switch (V("Type"))
            {
                case "Auth":
                {
                    if (!_mds.TryGetValue(V("Number"), out var md) || md.ClientId != clientId)
                        return Declined(orderId, "Unknown 3D authentication (md).");
                    if (md.Used)
                        return Declined(orderId, "The 3D authentication (md) has already been used.");
                    if (NormaliseOrderId(md.OrderId) != NormaliseOrderId(orderId))
                        return Declined(orderId, "The order id does not match the 3D authentication.");
                    if (ParseAmount(V("Amount")) != md.Amount)
                        return Declined(orderId, "The amount does not match the 3D authentication.");
                    if (V("Currency").Length > 0 && V("Currency") != md.Currency)
                        return Declined(orderId, "The currency does not match the 3D authentication.");
                    if (_orders.ContainsKey(orderKey))
                        return Declined(orderId, "The order has already been authorised.");

                    md.Used = true;
                    var transId = NewTransId();
                    _orders[orderKey] = new AuthorisedOrder { TransId = transId };
                    return Approved(orderId, transId);
                }
                // A Credit refunds the whole order once and reads no amount, whereas the real API
                // takes an amount and allows partial refunds.
                case "Credit":
                {
                    if (!_orders.TryGetValue(orderKey, out var order))
                        return Declined(orderId, "No authorised transaction for this order.");
                    if (order.Refunded)
                        return Declined(orderId, "The order has already been refunded.");

                    order.Refunded = true;
                    return Approved(orderId, NewTransId());
                }
                default:
                    return Declined(orderId, "Unsupported transaction type.");
            }
        }
    }

    private static string CheckCard(string pan, string month, string year, string cv2)
    {
        if (!Luhn(pan))
            return "Invalid card number.";
        if (!int.TryParse(month, out var m) || m < 1 || m > 12 || year.Length != 2 || !int.TryParse(year, out var y))
            return "Invalid expiry date.";
        var now = DateTime.Now;
        if (2000 + y < now.Year || (2000 + y == now.Year && m < now.Month))
            return "The card has expired.";
        if (cv2.Length < 3 || cv2.Length > 4 || !cv2.All(char.IsAsciiDigit))
            return "Invalid CVV.";
        return null;
    }

    private static bool Luhn(string pan)
    {
        if (pan.Length < 12 || pan.Length > 19 || !pan.All(char.IsAsciiDigit))
            return false;
        var sum = 0;
        for (var i = 0; i < pan.Length; i++)
        {
            var digit = pan[pan.Length - 1 - i] - '0';
            if (i % 2 == 1)
            {
                digit *= 2;
                if (digit > 9)
                    digit -= 9;
            }
            sum += digit;
        }
        return sum % 10 == 0;
    }

    // Accepts "12.50" and "12,50".
    private static decimal? ParseAmount(string value)
    {
        return decimal.TryParse(value.Trim().Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var amount)
            ? amount
            : null;
    }

    // The plug-in sends the order Guid without hyphens to the gate and with them to the API.
    private static string NormaliseOrderId(string orderId)
    {
        return orderId.Replace("-", string.Empty).ToLowerInvariant();
    }

    private string NewTransId()
    {
        _counter++;
        return DateTime.UtcNow.ToString("yyMMddHHmmss") + _counter.ToString("D4");
    }

    private static IResult AutoPostPage(string url, List<KeyValuePair<string, string>> fields)
    {
        var html = new StringBuilder();
        html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>3D Secure</title></head><body>");
        html.Append($"<form id=\"bankForm\" method=\"post\" action=\"{WebUtility.HtmlEncode(url)}\">");
        foreach (var field in fields)
            html.Append($"<input type=\"hidden\" name=\"{WebUtility.HtmlEncode(field.Key)}\" value=\"{WebUtility.HtmlEncode(field.Value)}\">");
        html.Append("<noscript><input type=\"submit\" value=\"Continue\"></noscript></form>");
        html.Append("<script>document.getElementById('bankForm').submit();</script></body></html>");
        return Results.Content(html.ToString(), "text/html; charset=utf-8");
    }

    private IResult Approved(string orderId, string transId)
    {
        // AuthCode is random and HostRefNum reuses the counter, instead of codes from the issuer
        // and the bank's host.
        return Reply(new XElement("CC5Response",
            new XElement("OrderId", orderId),
            new XElement("Response", "Approved"),
            new XElement("AuthCode", RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6")),
            new XElement("HostRefNum", DateTime.UtcNow.ToString("yyMMdd") + _counter.ToString("D6")),
            new XElement("ProcReturnCode", "00"),
            new XElement("TransId", transId),
            new XElement("ErrMsg", string.Empty)));
    }

    /// <summary>
    /// Every decline carries ProcReturnCode 99, where the real API gives a code for each reason.
    /// </summary>
    private static IResult Declined(string orderId, string message)
    {
        return Reply(new XElement("CC5Response",
            new XElement("OrderId", orderId),
            new XElement("Response", "Declined"),
            new XElement("ProcReturnCode", "99"),
            new XElement("ErrMsg", message)));
    }

    private static IResult Reply(XElement response)
    {
        return Results.Content("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + response, "text/xml; charset=utf-8", Encoding.UTF8);
    }
}
