/*
 * Runs a HalkBank virtual POS card payment inside nopCommerce checkout. BinControlAsync builds an
 * installment table for the cart total from a card BIN. ThreeDPayment serves HTML kept in session,
 * and the bank's 3D Secure callbacks arrive at SuccessAsync or ThreeDResultFailAsync. Both
 * callbacks turn the posted form into a dictionary and check its SHA-1 signature with
 * IsSignatureValid before acting on it. SuccessAsync then sends an XML Auth request to the bank
 * and either marks the order paid or rolls it back through CancelOrderAsync. Requests share state
 * through session keys, and the stored payment order can also be read from the database by order
 * GUID.
 */
using Iyzipay.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Nop.Core;
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Logging;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Core.Http.Extensions;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Helpers;
using Nop.Plugin.Payments.HalkBankPos.Models;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Services.Catalog;
using Nop.Services.Configuration;
using Nop.Services.Customers;
using Nop.Services.Directory;
using Nop.Services.Discounts;
using Nop.Services.Localization;
using Nop.Services.Logging;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Web.Framework;
using Nop.Web.Framework.Controllers;
using Nop.Web.Framework.Security;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
namespace Nop.Plugin.Payments.HalkBankPos.Controllers;

public class HalkBankPosController : BasePaymentController
{
    #region Fields
    private readonly ILocalizationService _localizationService;
    private readonly INotificationService _notificationService;
    private readonly ISettingService _settingService;
    private readonly IStoreContext _storeContext;
    private readonly IPaymentPluginManager _paymentPluginManager;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IOrderService _orderService;
    private readonly ICustomerService _customerService;
    private readonly IWorkContext _workContext;
    private readonly ICurrencyService _currencyService;
    private readonly IProductService _productService;
    private readonly IShoppingCartService _shoppingCartService;
    private readonly IOrderTotalCalculationService _orderTotalCalculationService;
    /// <summary>
    /// Plugin service that returns the stored payment order by GUID and the general and
    /// per-category installment tables used below.
    /// </summary>
    private readonly IHalkBankOrderService _bankOrderService;
    private readonly ILogger _logger;
    private readonly IDiscountService _discountService;
    private readonly IOrderProcessingService _orderProcessingService;
    private readonly IWorkflowMessageService _workflowMessageService;
    private readonly ICategoryService _categoryService;
    private readonly IHttpClientFactory _httpClientFactory;
    #endregion
    #region Ctor

    public HalkBankPosController(IWorkContext workContext,
        ISettingService settingService,
        ILocalizationService localizationService,
        IStoreContext storeContext,
        IOrderService orderService,
        ILogger logger,
        IHttpContextAccessor httpContextAccessor,
        INotificationService notificationService,
        ICustomerService customerService,
        IShoppingCartService shoppingCartService,
        IPaymentPluginManager paymentPluginManager,
        IProductService productService,
        ICurrencyService currencyService,
        IOrderTotalCalculationService orderTotalCalculationService,
        IHalkBankOrderService bankOrderService,
        IDiscountService discountService,
        IOrderProcessingService orderProcessingService,
        IWorkflowMessageService workflowMessageService,
        ICategoryService categoryService,
        IHttpClientFactory httpClientFactory)
    {
        _workContext = workContext;
        _settingService = settingService;
        _localizationService = localizationService;
        _httpContextAccessor = httpContextAccessor;
        _storeContext = storeContext;
        _orderService = orderService;
        _logger = logger;
        _notificationService = notificationService;
        _customerService = customerService;
        _shoppingCartService = shoppingCartService;
        _paymentPluginManager = paymentPluginManager;
        _productService = productService;
        _currencyService = currencyService;
        _orderTotalCalculationService = orderTotalCalculationService;
        _bankOrderService = bankOrderService;
        _discountService = discountService;
        _orderProcessingService = orderProcessingService;
        _workflowMessageService = workflowMessageService;
        _categoryService = categoryService;
        _httpClientFactory = httpClientFactory;
    }

    #endregion
    #region Methods

    /// <summary>
    /// Rolls back a failed payment. It gives the customer back any coupon codes the order consumed,
    /// puts the items back into the cart, cancels the order, then tells the customer in the UI, by
    /// notification message and in the log. The message text is appended to the fixed UI error
    /// text.
    /// </summary>
    private async Task CancelOrderAsync(Order order, string message = "")
    {
        // Discount usage rows for this customer and order decide which coupon codes are reapplied.
        // With no rows, no coupon is touched.
        var discountHistory = await _discountService.GetAllDiscountUsageHistoryAsync(customerId: order.CustomerId, orderId: order.Id);
        if (discountHistory.Count > 0)
        {
            foreach (var history in discountHistory)
                await _customerService.ApplyDiscountCouponCodeAsync(await _customerService.GetCustomerByIdAsync(order.CustomerId), (await _discountService.GetDiscountByIdAsync(history.DiscountId))?.CouponCode);
        }
        // ReOrderAsync runs before the cancel so the customer finds the same items in the cart
        // after being sent back to ShoppingCart.
        await _orderProcessingService.ReOrderAsync(order);
        await _orderProcessingService.CancelOrderAsync(order, true);
        // After cancelling, the payment status is set back to Pending and the stored CVV is wiped
        // before saving, so no card code stays on a failed order.
        order.PaymentStatus = PaymentStatus.Pending;
        order.CardCvv2 = string.Empty;
        await _orderService.UpdateOrderAsync(order);
        _notificationService.ErrorNotification("Bir Hata Oldu Yeniden Deneyiniz" + message);
        await _workflowMessageService.SendOrderCancelledCustomerNotificationAsync(order, (await _workContext.GetWorkingLanguageAsync()).Id);
        await _logger.InsertLogAsync(LogLevel.Information, "Ödeme Alınamadı.");
    }

    /// <summary>
    /// Appends one installment option to the model. A positive rate raises the total by that
    /// percentage, and the per-installment amount is the total divided by the count. Both are
    /// rounded to two decimals, with halves rounded away from zero.
    /// </summary>
    private static void AddInstallment(InstallmentViewModel model, decimal rate, int installment, string text)
    {
        var amount = model.TotalAmount;
        var totalAmount = amount;

        if (rate > decimal.Zero)
        {
            // Example: TotalAmount 100, rate 5: 100 + 100*5/100 = 105.00. A rate of zero or below
            // keeps the total unchanged.
            totalAmount = Math.Round(model.TotalAmount + model.TotalAmount * rate / 100,2,MidpointRounding.AwayFromZero);
        }
        // Example: 105.00 over 3 gives 35.00. With no rate, 100 over 3 gives 33.33, so the
        // installments add up to 99.99 while TotalAmountValue stays 100.
        amount = Math.Round(totalAmount/installment,2,MidpointRounding.AwayFromZero);
        model.InstallmentItems.Add(new InstallmentViewModel.InstallmentItem()
        {
            Text = $"{installment} {text}",
            Installment = installment,
            Rate = rate,
            Amount = amount.ToString("N2"),
            AmountValue = amount,
            TotalAmountValue = totalAmount,
            TotalAmount = totalAmount.ToString("N2")
        });
    }

    /// <summary>
    /// Adds one option for each row of the general installment table, all labelled with the same
    /// localized display text after the count.
    /// </summary>
    private async Task GetInstallmentAsync(InstallmentViewModel installmentInfo, IList<HalkBankInstallment> installments)
    {
        foreach (var installment in installments)
        {
            AddInstallment(installmentInfo, installment.Rate, installment.Installment, await _localizationService.GetResourceAsync("Plugin.payments.HalkBankPos.InstallmentDisplay"));
        }
    }

    /// <summary>
    /// Per-category variant. When an earlier call left more than one item, those items are dropped
    /// by nulling the list. AddCashRate is then called with the total before this category's
    /// installments are appended, so the list is rebuilt from this category alone.
    /// </summary>
    private async Task GetInstallmentAsync(InstallmentViewModel installmentInfo, IList<HalkBankCategoryInstallment> installments)
    {
        if (installmentInfo.InstallmentItems.Count > 1)
            installmentInfo.InstallmentItems = null;

        installmentInfo.AddCashRate(installmentInfo.TotalAmount, await _localizationService.GetResourceAsync("Plugin.Payments.HalkBankPos.InstallmentEmpty"));
        foreach (var installment in installments)
        {
            AddInstallment(installmentInfo,installment.Rate, installment.Installment,await _localizationService.GetResourceAsync("Plugin.payments.HalkBankPos.InstallmentDisplay"));
        }

    }

    /// <summary>
    /// Copies the known bank form fields into the response model. A key that is absent leaves that
    /// property unchanged. Only oid, mdStatus and mdErrorMsg are cut to their first comma-separated
    /// part: a repeated form value such as "abc,abc" arrives joined and becomes "abc".
    /// </summary>
    private ResponseModel CreateResponseModel(Dictionary<string, string> data, ResponseModel response)
    {
        if (data.ContainsKey("oid"))
            response.oid = data["oid"].Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        if (data.TryGetValue("cavv", out var value))
            response.cavv = value;
        if (data.TryGetValue("userid", out value))
            response.userid = value;
        if (data.TryGetValue("encoding", out value))
            response.encoding = value;
        if (data.TryGetValue("currency", out value))
            response.currency = value;
        if (data.TryGetValue("dsId", out value))
            response.dsId = value;
        if (data.TryGetValue("callbackCall", out value))
            response.callbackCall = value;
        if (data.TryGetValue("amount", out value))
            response.amount = value;
        if (data.TryGetValue("eci", out value))
            response.eci = value;
        if (data.TryGetValue("maskedCreditCard", out value))
            response.maskedCreditCard = value;
        if (data.TryGetValue("islemtipi", out value))
            response.islemtipi = value;
        if (data.TryGetValue("merchantName", out value))
            response.merchantName = value;
        if (data.TryGetValue("failUrl", out value))
            response.failUrl = value;
        if (data.TryGetValue("email", out value))
            response.email = value;
        if (data.TryGetValue("clientIp", out value))
            response.clientIp = value;
        if (data.TryGetValue("clientid", out value))
            response.clientid = value;
        if (data.TryGetValue("MaskedPan", out value))
            response.MaskedPan = value;
        if (data.TryGetValue("taksit", out value))
            response.taksit = value;
        if (data.TryGetValue("okUrl", out value))
            response.okUrl = value;
        if (data.TryGetValue("md", out value))
            response.md = value;
        if (data.TryGetValue("lang", out value))
            response.lang = value;
        if (data.TryGetValue("xid", out value))
            response.xid = value;
        if (data.TryGetValue("HASH", out value))
            response.HASH = value;
        if (data.TryGetValue("rnd", out value))
            response.rnd = value;
        if (data.TryGetValue("cv2", out value))
            response.cv2 = value;
        if (data.TryGetValue("HASHPARAMSVAL", out value))
            response.HASHPARAMSVAL = value;
        if (data.TryGetValue("HASHPARAMS", out value))
            response.HASHPARAMS = value;
        if (data.ContainsKey("mdStatus"))
            response.mdStatus = data["mdStatus"].Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        if (data.ContainsKey("mdErrorMsg"))
            response.mdErrorMsg = data["mdErrorMsg"].Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        if (data.TryGetValue("Ecom_Payment_Card_ExpDate_Month", out value))
            response.Ecom_Payment_Card_ExpDate_Month = value;
        if (data.TryGetValue("Ecom_Payment_Card_ExpDate_Year", out value))
            response.Ecom_Payment_Card_ExpDate_Year = value;
        return response;
    }

    /// <summary>
    /// The bank signs the fields named in hashParams: their values joined must equal HASHPARAMSVAL,
    /// and their SHA-1 with the store key must equal HASH.
    /// </summary>
    private static bool IsSignatureValid(Dictionary<string, string> data, string hashParams, HalkBankPosSettings settings)
    {
        // Example: hashParams "clientid:oid:" splits into clientid and oid, and their form values
        // are joined with no separator. A named key that is missing adds nothing, because
        // string.Concat treats null as empty. hashParams must not be null, or Split throws.
        var paramsVal = string.Concat(hashParams.Split(":", StringSplitOptions.RemoveEmptyEntries).Select(data.GetValueOrDefault));
        // Both checks must pass. Spaces are stripped from the store key and its ends are trimmed
        // before hashing, so a key pasted with spaces still matches.
        return paramsVal.Equals(data.GetValueOrDefault("HASHPARAMSVAL")) &&
               HelperApiOptions.ComputeSha1Hash(paramsVal + settings.StoreKey.Trim().Replace(" ", string.Empty)).Equals(data.GetValueOrDefault("HASH"));
    }
    #endregion

    /// <summary>
    /// Callback the bank posts to after 3D Secure. It checks the signature, then branches on
    /// mdStatus. Statuses 1 to 4 lead to an Auth call at the bank. Any other value, including 0 and
    /// 6, falls through to cancelling the order.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> SuccessAsync()
    {
        // Registers the code page provider so that Encoding can resolve non-Unicode code pages
        // while this request is handled.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var storeScope = await _storeContext.GetActiveStoreScopeConfigurationAsync();
        var paymentPosSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(storeScope);
        // StringValues.ToString joins repeated form values with commas, which is why several
        // fields are split on "," later.
        var data = _httpContextAccessor.HttpContext.Request.Form.ToDictionary(x => x.Key, x => x.Value.ToString());
        var response = CreateResponseModel(data, new ResponseModel());
        // The oid field is required here. The split again keeps only the first comma-separated
        // part.
        var orderGuid = response.oid.Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        //Session is empty sometimes, may be network problem. DB control.
        var paymentOrder = await _httpContextAccessor.HttpContext.Session.GetAsync<HalkBankPosOrder>(HalkBankPosDefault.PAYMENT_SESSION_ORDER) ?? await _bankOrderService.GetBankOrderGuidId(new Guid(orderGuid));
        var order = await _orderService.GetOrderByGuidAsync(paymentOrder.OrderNumber);
        // The signature is checked before any field is trusted. On failure the order is cancelled
        // using the bank's ErrMsg, and no call to the bank is made.
        if (!IsSignatureValid(data, response.HASHPARAMS, paymentPosSettings))
        {
            _notificationService.WarningNotification("Güvenlik Uyarısı. Sayısal İmza Geçerli Değil");
            await _logger.InsertLogAsync(LogLevel.Error, "Sipariş iptal edildi");
            await CancelOrderAsync(order, data.GetValueOrDefault("ErrMsg"));
            return RedirectToRoute("ShoppingCart");
        }

        switch (response.mdStatus)
        {
            case "0":
            case "6":
                break;
            case "1":
            case "2":
            case "3":
            case "4":
                {
                    // The amount comes from the stored payment order, not from the posted form.
                    // Every value taken from settings or the bank's form is XML-escaped before
                    // being inserted.
                    var requestXml = $@"<?xml version=""1.0"" encoding=""utf-8""?>
                                    <CC5Request>
                                       <Name>{SecurityElement.Escape(paymentPosSettings.Name)}</Name>
                                       <Password>{SecurityElement.Escape(paymentPosSettings.Password)}</Password>
                                       <ClientId>{SecurityElement.Escape(paymentPosSettings.ClientId)}</ClientId>
                                        <IPAddress>{SecurityElement.Escape(response.clientIp)}</IPAddress>
                                        <OrderId>{SecurityElement.Escape(response.oid)}</OrderId>
                                        <Type>Auth</Type>
                                        <Number>{SecurityElement.Escape(response.md)}</Number>
                                        <Amount>{paymentOrder.PaymentAmount}</Amount>
                                        <Currency>{SecurityElement.Escape(response.currency)}</Currency>
                                        <PayerTxnId>{SecurityElement.Escape(response.xid)}</PayerTxnId>
                                        <PayerSecurityLevel>{SecurityElement.Escape(response.eci)}</PayerSecurityLevel>
                                        <PayerAuthenticationCode>{SecurityElement.Escape(response.cavv)}</PayerAuthenticationCode>
                                    </CC5Request>";

                    var client = _httpClientFactory.CreateClient();
                    // Posted to the configured LiveUrl as text/xml and waited on synchronously.
                    // The reply body is read as a string.
                    var bankResponse = client.PostAsync(paymentPosSettings.LiveUrl, new StringContent(requestXml, Encoding.UTF8, "text/xml")).Result;
                    var responseContent = bankResponse.Content.ReadAsStringAsync().Result;

                    var xmlDocument = new XmlDocument();
                    // LoadXml throws if the reply is not well-formed XML.
                    xmlDocument.LoadXml(responseContent);
                    // A payment counts as approved only when Response is exactly "Approved" and,
                    // after this, ProcReturnCode is exactly "00". A missing node fails the check
                    // like a wrong value.
                    if (xmlDocument.SelectSingleNode("CC5Response/Response") == null || xmlDocument.SelectSingleNode("CC5Response/Response")?.InnerText != "Approved")
                    {
                        // The bank's ErrMsg is used when present, with a fixed fallback text
                        // otherwise. It is logged against the current customer and passed into the
                        // cancellation.
                        var errorMessage = xmlDocument.SelectSingleNode("CC5Response/ErrMsg")?.InnerText ?? string.Empty;
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = "Bankadan hata mesajı alınamadı.";
                        }
                        await _logger.InsertLogAsync(LogLevel.Warning, errorMessage, "", await _workContext.GetCurrentCustomerAsync());
                        await CancelOrderAsync(order, errorMessage);
                        return RedirectToRoute("ShoppingCart");
                    }

                    // Second gate, with the same logging and cancel path as the Response check.
                    if (xmlDocument.SelectSingleNode("CC5Response/ProcReturnCode") == null ||
                        xmlDocument.SelectSingleNode("CC5Response/ProcReturnCode")?.InnerText != "00")
                    {
                        var errorMessage = xmlDocument.SelectSingleNode("CC5Response/ErrMsg")?.InnerText ?? string.Empty;
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            errorMessage = "Bankadan hata mesajı alınamadı.";
                        }
                        await _logger.InsertLogAsync(LogLevel.Warning, errorMessage, "", await _workContext.GetCurrentCustomerAsync());
                        await CancelOrderAsync(order, errorMessage);
                        return RedirectToRoute("ShoppingCart");
                    }
                    // Reply fields that are missing are stored as empty strings rather than null.
                    var transactionId = xmlDocument.SelectSingleNode("CC5Response/TransId")?.InnerText ?? string.Empty;
                    var authCode = xmlDocument.SelectSingleNode("CC5Response/AuthCode")?.InnerText ?? string.Empty;
                    var hostRefNum = xmlDocument.SelectSingleNode("CC5Response/HostRefNum")?.InnerText ?? string.Empty;
                    // The order is marked Paid and Processing. TransId goes to the transaction id,
                    // HostRefNum to the transaction code and AuthCode to the result.
                    order.PaymentStatus = PaymentStatus.Paid;
                    order.OrderStatus = OrderStatus.Processing;
                    order.AuthorizationTransactionId = transactionId;
                    order.AuthorizationTransactionCode = hostRefNum;
                    order.AuthorizationTransactionResult = authCode;
                    //Odemede Kupon Varsa Tutar Güncellenmeli.
                    order.OrderTotal = paymentOrder.PaymentAmount;
                    // The custom values XML and the card CVV are cleared before saving.
                    order.CustomValuesXml = "";
                    order.CardCvv2 = string.Empty;

                    await _orderService.UpdateOrderAsync(order);
                    // The session copy of the payment order is cleared after saving, so a later
                    // callback falls back to the database lookup.
                    await _httpContextAccessor.HttpContext.Session.SetAsync<HalkBankPosOrder>(HalkBankPosDefault.PAYMENT_SESSION_ORDER, null);

                    //Sipariş Notu
                    var note = new OrderNote
                    {
                        CreatedOnUtc = DateTime.UtcNow,
                        DisplayToCustomer = true,
                        OrderId = order.Id,
                        Note = "Ödeme HalkBankası ile Alınmıştır",
                    };

                    // The note is shown to the customer on the order details.
                    await _orderService.InsertOrderNoteAsync(note);

                    // Customer and store owner are both notified in the current working language,
                    // then the browser is sent to the checkout-completed page.
                    await _workflowMessageService.SendOrderPaidCustomerNotificationAsync(order, (await _workContext.GetWorkingLanguageAsync()).Id);
                    await _workflowMessageService.SendOrderPaidStoreOwnerNotificationAsync(order, (await _workContext.GetWorkingLanguageAsync()).Id);
                    return RedirectToRoute("CheckoutCompleted", new { orderId = order.Id });
                }
        }
        // Reached only when mdStatus is not 1 to 4, including when it is missing. It is logged as
        // a failed 3D check and the order is cancelled.
        await _logger.InsertLogAsync(LogLevel.Warning, "3D Onayı alınamadı", "3D Onayı alınamadı", await _workContext.GetCurrentCustomerAsync());
        await CancelOrderAsync(order, data.GetValueOrDefault("ErrMsg"));
        return RedirectToRoute("ShoppingCart");
    }

    /// <summary>
    /// Returns the HTML kept in session under "HalkBankPos.HtmlContent" as a page. Without that
    /// key, it redirects back to the payment method step of checkout.
    /// </summary>
    public IActionResult ThreeDPayment()
    {
        if (!_httpContextAccessor.HttpContext.Session.Keys.Contains("HalkBankPos.HtmlContent"))
            return RedirectToAction("PaymentMethod", "Checkout", new { Error = "" });

        var response = _httpContextAccessor.HttpContext.Session.GetString("HalkBankPos.HtmlContent");

        return Content(response, "text/html");
    }

    /// <summary>
    /// Failure callback from the bank. It logs the posted fields, checks the signature, and then
    /// cancels the order named by oid with the bank's ErrMsg.
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> ThreeDResultFailAsync(IFormCollection form)
    {
        var data = _httpContextAccessor.HttpContext.Request.Form.ToDictionary(x => x.Key, x => x.Value.ToString());
        var warnings = string.Empty;
        // Card-related fields (CVV, masked card numbers, expiry month and year) are left out, so
        // they never reach the log.
        foreach (var item in data.Where(x => x.Key is not ("cv2" or "maskedCreditCard" or "MaskedPan" or "Ecom_Payment_Card_ExpDate_Month" or "Ecom_Payment_Card_ExpDate_Year")))
        {
            // Example: fields a=1 and b=2 give "a 1&&b 2&&".
            warnings += item.Key + " " + item.Value + "&&";
        }

        await _logger.InsertLogAsync(LogLevel.Warning, "Hata Bilgileri", warnings, await _workContext.GetCurrentCustomerAsync());

        var paymentPosSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(await _storeContext.GetActiveStoreScopeConfigurationAsync());
        // With no HASHPARAMS the split yields no names and the joined value is empty. It then
        // matches only if HASHPARAMSVAL is present and empty, and the hash must match as well.
        if (!IsSignatureValid(data, data.GetValueOrDefault("HASHPARAMS", string.Empty), paymentPosSettings))
        {
            _notificationService.WarningNotification("Güvenlik Uyarısı. Sayısal İmza Geçerli Değil");
            // On a bad signature only a warning is shown. The order is left as it is and not
            // cancelled.
            return RedirectToRoute("ShoppingCart");
        }

        var orderId = string.Empty;
        var errMsg = string.Empty;
        // Both values keep only their first comma-separated part. If no oid was posted, orderId
        // stays empty and new Guid throws below.
        foreach (var item in data)
        {
            if (item.Key == "oid")
                orderId = item.Value.Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

            if (item.Key == "ErrMsg")
                errMsg = item.Value.Split(",", StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        }

        var order = await _orderService.GetOrderByGuidAsync(new Guid(orderId));
        await CancelOrderAsync(order, errMsg);
        return RedirectToRoute("ShoppingCart");
    }

    /// <summary>
    /// Builds the installment options for the current cart, and they are both returned as JSON and
    /// stored in session. The cash option is always present. Extra options are added only when
    /// installments are enabled and the Iyzipay BIN lookup reports a HalkBank credit card.
    /// </summary>
    [HttpGet]
    public async Task<ActionResult> BinControlAsync(string binNumber)
    {
        var storeScope = await _storeContext.GetActiveStoreScopeConfigurationAsync();
        var paymentSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(storeScope);

        // Returns the cart total together with the cart items, and the items are reused below for
        // the category lookup.
        var (total, shoppingCartItems) = await HelperApiOptions.GetOrderTotalAsync(_shoppingCartService, _workContext, _storeContext, _orderTotalCalculationService, _currencyService, paymentSettings);

        var installmentInfo = new InstallmentViewModel
        {
            TotalAmount = total
        };
        installmentInfo.AddCashRate(installmentInfo.TotalAmount, await _localizationService.GetResourceAsync("Plugin.payments.HalkBankPos.InstallmentEmpty"));
        // Stored in session before the early return, so the session holds at least the cash option
        // even when installments are off. It is stored again at the end with the full list.
        await _httpContextAccessor.HttpContext.Session.SetAsync(HalkBankPosDefault.INSTALLMENTS_SESSION_KEY_VIEW_MODEL, installmentInfo);

        if (!paymentSettings.IsInstallment)
            return Json(installmentInfo);

        // binNumber must hold at least six characters, or Substring throws. Only the first six are
        // sent to the lookup.
        var binCode = binNumber.Substring(0, 6);
        var options = new Iyzipay.Options
        {
            ApiKey = "YOUR_IYZIPAY_API_KEY",
            SecretKey = "YOUR_IYZIPAY_SECRET_KEY",
            BaseUrl = "https://sandbox-api.iyzipay.com"
        };
        var request = new Iyzipay.Request.RetrieveInstallmentInfoRequest
        {
            Locale = Locale.TR.ToString(),
            ConversationId = CommonHelper.GenerateRandomDigitCode(10),
            BinNumber = binCode,
            Price = installmentInfo.TotalAmount.ToString(CultureInfo.InvariantCulture).Replace(",",".")
        };

        var response = InstallmentInfo.Retrieve(request, options);

        // Only the first installment detail is read. Any status other than "success" leaves the
        // model with the cash option alone.
        if (response.Status == "success")
        {
            installmentInfo.BankName = response.InstallmentDetails[0].BankName;
            installmentInfo.CardType = response.InstallmentDetails[0].CardType;
            installmentInfo.CardAssociation = response.InstallmentDetails[0].CardAssociation;
            installmentInfo.BinNumber = response.InstallmentDetails[0].BinNumber;
            installmentInfo.CardFamily = response.InstallmentDetails[0].CardFamilyName;

            // Both matches are case-sensitive substring checks on the lookup's bank name and card
            // type.
            if (installmentInfo.BankName.Contains("Halk") && installmentInfo.CardType.Contains("CREDIT_CARD"))
            {
                // A non-empty result from GetCategoryList(0) switches to per-category
                // installments. Otherwise the general table loaded on the next line is used.
                var categoryIns = await _bankOrderService.GetCategoryList(0);
                var installments = await _bankOrderService.GetInstallmentList();
                if (categoryIns.Any())
                {
                    // Each cart item's product categories are looked up, and each category's
                    // installment table goes through the resetting overload. Products with no
                    // category add nothing.
                    foreach (var item in shoppingCartItems)
                    {
                        var product = await _productService.GetProductByIdAsync(item.ProductId);
                        var categories = await _categoryService.GetProductCategoriesByProductIdAsync(product.Id);
                        if (categories.Any())
                        {
                            foreach (var category in categories)
                                await GetInstallmentAsync(installmentInfo, await _bankOrderService.GetCategoryList(category.CategoryId));
                        }
                    }
                }
                else
                    await GetInstallmentAsync(installmentInfo, installments);
            }
        }
        // Overwrites the earlier session copy with the final list, which the JSON result also
        // carries.
        await _httpContextAccessor.HttpContext.Session.SetAsync(HalkBankPosDefault.INSTALLMENTS_SESSION_KEY_VIEW_MODEL, installmentInfo);
        return Json(installmentInfo);
    }
}
