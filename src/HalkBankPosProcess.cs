/*
 * Adds a card payment method to nopCommerce that sends payments through a bank's 3D Secure gateway
 * and refunds them through its XML API. At checkout, GetPaymentInfoAsync reads the card form and
 * writes the chosen installment and amount onto a bank order record kept in the session under
 * PAYMENT_SESSION_ORDER. ProcessPaymentAsync then only marks the order pending.
 * PostProcessPaymentAsync builds a hashed, self-submitting HTML form from the decrypted card data,
 * keeps it in the session and redirects the browser to the HalkBankPos/ThreeDPayment route.
 * RefundAsync posts a credit request for the whole order and reads the XML reply. Install and
 * uninstall manage settings, locale resources, a schedule task and a notification email, while the
 * widget and menu members add an order-details widget and admin menu nodes.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Text;
using System.Xml;
using FluentValidation.Results;
using Iyzipay;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nop.Core;
using Nop.Core.Domain.Messages;
using Nop.Core.Domain.Orders;
using Nop.Core.Domain.Payments;
using Nop.Core.Http.Extensions;
using Nop.Data;
using Nop.Plugin.Payments.HalkBankPos.Components;
using Nop.Plugin.Payments.HalkBankPos.Domains;
using Nop.Plugin.Payments.HalkBankPos.Helpers;
using Nop.Plugin.Payments.HalkBankPos.Models;
using Nop.Plugin.Payments.HalkBankPos.Services;
using Nop.Plugin.Payments.HalkBankPos.Validators;
using Nop.Services.Common;
using Nop.Services.Configuration;
using Nop.Services.Directory;
using Nop.Services.Localization;
using Nop.Services.Messages;
using Nop.Services.Orders;
using Nop.Services.Payments;
using Nop.Services.Plugins;
using Nop.Services.Security;
using Nop.Services.Tax;
using Nop.Services.Cms;
using Nop.Core.Domain.Cms;
using Nop.Web.Framework.Infrastructure;
using Nop.Web.Framework.Menu;
using Nop.Services.ScheduleTasks;
using Nop.Core.Domain.ScheduleTasks;
using Nop.Plugin.Payments.HalkBankPos.Enums;

namespace Nop.Plugin.Payments.HalkBankPos
{
    /// <summary>
    /// Halk Bank virtual POS payment processor
    /// </summary>
    public class HalkBankPosProcess : BasePlugin, IPaymentMethod, IWidgetPlugin, IAdminMenuPlugin
    {
        #region Fields

        /// <summary>
        /// Services injected by the nopCommerce container and kept for the plugin's lifetime; each
        /// is assigned once in the constructor and never replaced.
        /// </summary>
        private readonly ILocalizationService _localizationService;
        private readonly IWebHelper _webHelper;
        private readonly ISettingService _settingService;
        private readonly IPaymentService _paymentService;
        private readonly IWorkContext _workContext;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IStoreContext _storeContext;
        private readonly IEncryptionService _encryptionService;
        /// <summary>
        /// Stores the plugin's own bank order records; checkout looks them up by order GUID and
        /// updates them at each step so the database copy matches the session copy.
        /// </summary>
        private readonly IHalkBankOrderService _bankOrderService;
        private readonly IEmailAccountService _emailAccountService;
        private readonly IQueuedEmailService _queuedEmailService;
        /// <summary>
        /// Gives the default email account id used as the sender of the install and uninstall
        /// notification.
        /// </summary>
        private readonly EmailAccountSettings _emailAccountSettings;
        /// <summary>
        /// Used only by RefundAsync to create the client that posts the refund XML.
        /// </summary>
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILanguageService _languageService;
        /// <summary>
        /// Combined with _actionContextAccessor to build an IUrlHelper for the current action,
        /// which resolves the configuration route by name.
        /// </summary>
        private readonly IUrlHelperFactory _urlHelperFactory;
        private readonly IActionContextAccessor _actionContextAccessor;
        private readonly IOrderTotalCalculationService _orderTotalCalculationService;
        /// <summary>
        /// Used at install to create or re-enable the plugin's synchronization task.
        /// </summary>
        private readonly IScheduleTaskService _scheduleTaskService;

        #endregion

        #region Ctor

        /// <summary>
        /// All arguments come from dependency injection and are stored unchanged; the constructor
        /// does no work of its own.
        /// </summary>
        public HalkBankPosProcess(ILocalizationService localizationService,
            IWebHelper webHelper,
            ISettingService settingService,
            IPaymentService paymentService,
            IWorkContext workContext,
            IHttpContextAccessor httpContextAccessor,
            IStoreContext storeContext,
            IEncryptionService encryptionService,
            IHalkBankOrderService bankOrderService,
            IEmailAccountService emailAccountService,
            IQueuedEmailService queuedEmailService,
            EmailAccountSettings emailAccountSettings,
            IHttpClientFactory httpClientFactory,
            ILanguageService languageService,
            IUrlHelperFactory urlHelperFactory,
            IActionContextAccessor actionContextAccessor,
            IOrderTotalCalculationService orderTotalCalculationService,
            IScheduleTaskService scheduleTaskService)
        {
            _localizationService = localizationService;
            _webHelper = webHelper;
            _settingService = settingService;
            _paymentService = paymentService;
            _workContext = workContext;
            _httpContextAccessor = httpContextAccessor;
            _storeContext = storeContext;
            _encryptionService = encryptionService;
            _bankOrderService = bankOrderService;
            _emailAccountService = emailAccountService;
            _queuedEmailService = queuedEmailService;
            _emailAccountSettings = emailAccountSettings;
            _httpClientFactory = httpClientFactory;
            _languageService = languageService;
            _urlHelperFactory = urlHelperFactory;
            _actionContextAccessor = actionContextAccessor;
            _orderTotalCalculationService = orderTotalCalculationService;
            _scheduleTaskService = scheduleTaskService;
        }
        #endregion
        #region private 
        /// <summary>
        /// Queues a low-priority email that reports installation or uninstallation, sent from the
        /// store's default email account; install chooses the subject and body wording. The default
        /// account must exist, because its Email and DisplayName are read directly. The message is
        /// only added to the queue here and is sent later by the queued email process.
        /// </summary>
        private async Task CreateMessageAsync(bool install = true)
        {
            // Looks up the account by the configured default id; the same id is written into
            // EmailAccountId so sender and account agree.
            var emailAccount = await _emailAccountService.GetEmailAccountByIdAsync(_emailAccountSettings.DefaultEmailAccountId);
            await _queuedEmailService.InsertQueuedEmailAsync(new QueuedEmail()
            {
                CreatedOnUtc = DateTime.UtcNow,
                EmailAccountId = _emailAccountSettings.DefaultEmailAccountId,
                Priority = QueuedEmailPriority.Low,
                Subject = "Plugin " + (install ? "installation" : "uninstall") + " notification " + HalkBankPosDefault.SystemName,
                Body = "<p><a href=\"" + (await _storeContext.GetCurrentStoreAsync()).Url + "\">" + (await _storeContext.GetCurrentStoreAsync()).Name + "</a>&nbsp;</p><p>Plugin " + HalkBankPosDefault.SystemName + " has been " + (install ? "installed" : "uninstall") + " </p>",
                To = "plugin-notify@mail.example",
                ToName = "Plugin Support",
                From = emailAccount.Email,
                FromName = emailAccount.DisplayName
            });
        }
        /// <summary>
        /// Builds a complete HTML page with one POST form that carries each name/value pair as a
        /// hidden input, then a script that submits it as soon as the page loads. Serving this page
        /// makes the browser forward the fields to the gateway URL without any click from the user.
        /// Keys and values are inserted into the markup exactly as given.
        /// </summary>
        private static string PreparePostForm(string url, NameValueCollection data)
        {
            //Set a name for the form
            string formID = "PostForm";
            
            //Build the form using the specified data to be posted.
            StringBuilder strForm = new StringBuilder();
            strForm.Append("<!DOCTYPE html>");
            strForm.Append("<html lang=\"en\">");
            strForm.Append("<head><meta charset=\"text/html;charset=UTF-8\" /></head>");
            strForm.Append("<body><div>");
            // The form's action is the url argument as passed, so whatever ThreeDUrl holds in
            // settings is where the browser posts.
            strForm.Append("<form id=\"" + formID + "\" name=\"" + formID + "\" action=\"" + url +
                           "\" method=\"POST\">");

            // Enumerating a NameValueCollection yields its keys in insertion order, so the hidden
            // inputs appear in the order the caller added them.
            foreach (string key in data)
            {
                // The indexer returns the value stored for the key; every key built by
                // PostPaymentAsync's caller has a single value.
                strForm.Append("<input type=\"hidden\" name=\"" + key + "\"  value=\"" + data[key] + "\">");
            }

            strForm.Append("</form>");

            //Build the JavaScript which will do the Posting operation.
            StringBuilder strScript = new StringBuilder();
            // The script comes after the closing form tag so getElementById finds the element;
            // placed earlier, it would get null and the submit call would fail.
            strScript.Append("<script type=\"text/javascript\">");
            strScript.Append("var form = document.getElementById('" + formID + "');");
            strScript.Append("form.submit();");
            strScript.Append("</script>");
            strScript.Append("</div></body>");
            strScript.Append("</html>");

            //Return the form and the script concatenated.
            //(The order is important, Form then JavaScript)
            return strForm.ToString() + strScript;
        }
        
        #endregion
        #region Methods

        /// <summary>
        /// Process a payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<ProcessPaymentResult> ProcessPaymentAsync(ProcessPaymentRequest processPaymentRequest)
        {
            // Contacts no bank here; the order is created as Pending. AllowStoringCreditCardNumber
            // lets nopCommerce keep the encrypted card fields on the order, and
            // PostProcessPaymentAsync decrypts exactly those fields to fill the gateway form.
            var result = new ProcessPaymentResult { AllowStoringCreditCardNumber = true };
            result.NewPaymentStatus = PaymentStatus.Pending;
            return Task.FromResult(result);
        }

        /// <summary>
        /// Post process payment (used by payment gateways that require redirecting to a third-party URL)
        /// </summary>
        /// <param name="postProcessPaymentRequest">Payment info required for an order processing</param>
        public async Task PostProcessPaymentAsync(PostProcessPaymentRequest postProcessPaymentRequest)
        {
            // Registers the code-page encoding provider so legacy encodings can be resolved by
            // Encoding for the rest of the process.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Prefers the stored bank order that matches this order's GUID and falls back to the
            // session copy written by GetPaymentInfoAsync. If neither exists, paymentOrder is null
            // and the next assignment to it throws.
            var paymentOrder = await _bankOrderService.GetBankOrderGuidId(postProcessPaymentRequest.Order.OrderGuid) ?? await _httpContextAccessor.HttpContext.Session.GetAsync<HalkBankPosOrder>(HalkBankPosDefault.PAYMENT_SESSION_ORDER);
            // Settings are loaded for the active store scope, so multi-store setups can hold
            // different credentials and URLs.
            var paymentSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(await _storeContext.GetActiveStoreScopeConfigurationAsync());
            var order = postProcessPaymentRequest.Order;
            // Links the bank order to the placed order, then saves the change to both the database
            // and the session so later steps and the result pages see it.
            paymentOrder.OrderNumber = order.OrderGuid;
            await _bankOrderService.UpdateBankOrder(paymentOrder);
            await _httpContextAccessor.HttpContext.Session.SetAsync(HalkBankPosDefault.PAYMENT_SESSION_ORDER, paymentOrder);
            // Formats the amount with two decimals and a dot separator, for example 1234.5 becomes
            // "1234.50". The same string is placed in both the hash input and the posted amount
            // field, so both must use this format.
            var amount = paymentOrder.PaymentAmount.ToString("0.00", new CultureInfo("en-EN"));
            // Maps the configured StoreTypeId to the gateway's storetype value: TreedPay gives
            // "3d_pay", TreedPayHosting gives "3d_pay_hosting", and any other id keeps "3d".
            var storeType = "3d";
            if (paymentSettings.StoreTypeId == (int)PaymentType.TreedPay)
                storeType = "3d_pay";
            else if (paymentSettings.StoreTypeId == (int)PaymentType.TreedPayHosting)
                storeType = "3d_pay_hosting";

            // Uses the scheme of the current request, so the success and fail URLs sent to the
            // gateway match how the shopper reached the store.
            var ssl = _httpContextAccessor.HttpContext.Request.IsHttps;
            // Spaces are stripped from the client id because it is part of the hashed string; a
            // stray space would change the hash.
            var clientId = paymentSettings.ClientId.Trim().Replace(" ", string.Empty);
            // The "N" format writes the order GUID as 32 hex digits without hyphens, and this
            // value is both hashed and posted as oid.
            var oid = order.OrderGuid.ToString("N");
            // The gateway sends the shopper back to one of these two store routes after 3D
            // authentication; both strings are also inside the hash.
            var okUrl = _webHelper.GetStoreLocation(ssl) + "HalkBankPos/Success";

            var failUrl = _webHelper.GetStoreLocation(ssl) + "HalkBankPos/ThreeDResultFail";
            // A timestamp string of 18 digits, 2 each for day, month, hour, minute and second, 4
            // for the year and 4 for fractions of a second. It is part of the hash and is also
            // posted as rnd.
            var rnd = DateTime.Now.ToString("ddMMyyyyhhmmssffff");
            // An installment count is sent only when it is above one; for example 3 becomes "3",
            // while 0 or 1 becomes an empty string, and that empty string is what enters the hash.
            var installment = paymentOrder.Installment > 1 ? paymentOrder.Installment.ToString() : string.Empty;
            // The store key is the shared secret appended last to the hash input; unlike the other
            // hash parts it is never posted in the form.
            var storeKey = paymentSettings.StoreKey.Trim().Replace(" ", string.Empty);

            // The transaction type is included both in the hash and in the islemtipi field, so the
            // two must stay the same value.
            var islemTipi = "Auth";

            // The order of concatenation is fixed: client id, oid, amount, okUrl, failUrl,
            // transaction type, installment, rnd, store key. Changing any part's order or
            // formatting makes this hash disagree with the posted values.
            var hashStr = clientId + oid + amount + okUrl + failUrl + islemTipi + installment + rnd + storeKey;
            // The digest from the helper is posted as the hash field.
            var hash = HelperApiOptions.ComputeSha1Hash(hashStr);
            // The working language's SEO code is passed as lang, which chooses the language of the
            // gateway's pages.
            var lang = (await _workContext.GetWorkingLanguageAsync()).UniqueSeoCode;
            // Email and id come from the current customer in the work context, which is the
            // shopper making this request.
            var email = (await _workContext.GetCurrentCustomerAsync()).Email;
            var userid = (await _workContext.GetCurrentCustomerAsync()).Id.ToString();
            // Maps the working currency to its ISO 4217 numeric code: TRY to 949, USD to 840, EUR
            // to 978. Any other currency falls back to 949. The amount itself is not converted
            // here.
            var currency = "949";
            switch ((await _workContext.GetWorkingCurrencyAsync()).CurrencyCode)
            {
                case "TRY":
                    currency = "949";
                    break;
                case "USD":
                    currency = "840";
                    break;
                case "EUR":
                    currency = "978";
                    break;
                default:
                    currency = "949";
                    break;
            }

            // Pads a one-digit month to two digits, for example "5" becomes "05"; "12" is sent
            // unchanged.
            string ecom_Payment_Card_ExpDate_Month;
            if (_encryptionService.DecryptText(order.CardExpirationMonth).Length == 1)
                ecom_Payment_Card_ExpDate_Month = "0" + _encryptionService.DecryptText(order.CardExpirationMonth);
            else
                ecom_Payment_Card_ExpDate_Month = _encryptionService.DecryptText(order.CardExpirationMonth);

            // A four-character year drops its first two characters to become a two-digit year; a
            // two-digit value is sent as it is.
            var ecom_Payment_Card_ExpDate_Year = _encryptionService.DecryptText(order.CardExpirationYear).Length == 4 ?
                _encryptionService.DecryptText(order.CardExpirationYear).Substring(2) : _encryptionService.DecryptText(order.CardExpirationYear);

            // The card number and CVV are decrypted into this collection and posted from the
            // shopper's browser straight to the gateway.
            var data = new NameValueCollection()
            {
                {"clientid", clientId},
                {"storetype", storeType},
                {"hash", hash},
                {"amount", amount},
                {"currency", currency},
                {"oid", oid},
                {"okUrl", okUrl},
                {"failUrl", failUrl},
                {"lang", lang},
                {"rnd", rnd},
                {"pan", _encryptionService.DecryptText(order.CardNumber)},
                {"cv2", _encryptionService.DecryptText(order.CardCvv2)},
                {"Ecom_Payment_Card_ExpDate_Year", ecom_Payment_Card_ExpDate_Year},
                {"Ecom_Payment_Card_ExpDate_Month", ecom_Payment_Card_ExpDate_Month},
                {"email", email},
                {"userid", userid},
                {"islemtipi", islemTipi},
                {"taksit",  installment},
            };
            // The gateway's 3D endpoint is taken from settings without trimming.
            var url = paymentSettings.ThreeDUrl;
            var strForm = PreparePostForm(url, data);

            // The NameValueCollection copy constructor copies the entries, so masking pan and cv2
            // here leaves the collection used for the real form unchanged.
            var logData = new NameValueCollection(data)
            {
                ["pan"] = "****",
                ["cv2"] = "***"
            };
            // Stores the masked form HTML as a JSON string on the bank order as a record of what
            // was sent.
            paymentOrder.BankRequest = JsonConvert.SerializeObject(PreparePostForm(url, logData));
            await _bankOrderService.UpdateBankOrder(paymentOrder);
            await _httpContextAccessor.HttpContext.Session.SetAsync(HalkBankPosDefault.PAYMENT_SESSION_ORDER, paymentOrder);
            // QueuedEmail.PaymentController Post'tan herhangi bir sonuç dönmediğinden PostForm'u session olarak yolluyorum ThreeDPayment'tan okuyorum.
            // ThreeDPayment'ta redirect işlemi base sayfasına this.Redirect(_webHelper.GetThisPageUrl(false)); yapıldığından redirect edip okuduruyorum.
            _httpContextAccessor.HttpContext.Session.SetString("HalkBankPos.HtmlContent", strForm);
            // Rather than writing the form to this response, the browser is redirected to the
            // plugin's ThreeDPayment route, which works with the HTML stored in the session just
            // above.
            var htmlContentRedirect = _webHelper.GetStoreLocation() + "HalkBankPos/ThreeDPayment";
            _httpContextAccessor.HttpContext.Response.Redirect(htmlContentRedirect);
        }

        /// <summary>
        /// Returns a value indicating whether payment method should be hidden during checkout
        /// </summary>
        /// <param name="cart">Shopping cart</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<bool> HidePaymentMethodAsync(IList<ShoppingCartItem> cart)
        {
            //you can put any logic here
            //for example, hide this payment method if all products in the cart are downloadable
            //or hide this payment method if current customer is from certain country
            return Task.FromResult(false);
        }

        /// <summary>
        /// Gets additional handling fee
        /// </summary>
        /// <param name="cart">Shopping cart</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public async Task<decimal> GetAdditionalHandlingFeeAsync(IList<ShoppingCartItem> cart)
        {
            // The fee settings come from the active store scope, just as in checkout.
            var paymentSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(await _storeContext.GetActiveStoreScopeConfigurationAsync());
            // The nopCommerce helper treats AdditionalFee as a percentage of the cart when
            // AdditionalFeePercentage is true, and as a fixed amount otherwise; with the install
            // defaults of 0 and false, the fee is zero.
            return await _orderTotalCalculationService.CalculatePaymentAdditionalFeeAsync(cart,
                paymentSettings.AdditionalFee, paymentSettings.AdditionalFeePercentage);
        }

        /// <summary>
        /// Captures payment
        /// </summary>
        /// <param name="capturePaymentRequest">Capture payment request</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<CapturePaymentResult> CaptureAsync(CapturePaymentRequest capturePaymentRequest)
        {
            // Capture always fails with this message, which matches SupportCapture being false.
            var result = new CapturePaymentResult();

            result.Errors.Add("Capture method not supported");
            return Task.FromResult(result);
        }

        /// <summary>
        /// Refunds a payment
        /// </summary>
        /// <param name="refundPaymentRequest">Request</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public async Task<RefundPaymentResult> RefundAsync(RefundPaymentRequest refundPaymentRequest)
        {
            // Registers code-page encodings, as in PostProcessPaymentAsync, before any network
            // work.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var paymentSettings = await _settingService.LoadSettingAsync<HalkBankPosSettings>(await _storeContext.GetActiveStoreScopeConfigurationAsync());
            var refund = new RefundPaymentResult();
            // These API credentials are taken as stored, with no trimming, and are placed directly
            // into the XML below.
            var clientId = paymentSettings.ClientId;
            var userName = paymentSettings.Name;
            var password = paymentSettings.Password;

            // The request asks for a Credit of the whole order, identified by its GUID in default
            // hyphenated form; no amount is sent, which matches SupportPartiallyRefund being
            // false.
            var requestXml = $@"<?xml version=""1.0"" encoding=""utf-8""?>
                             <CC5Request>
                               <Name>{userName}</Name>
                               <Password>{password}</Password>
                               <ClientId>{clientId}</ClientId>
                               <Type>Credit</Type>
                               <OrderId>{refundPaymentRequest.Order.OrderGuid}</OrderId>
                             </CC5Request>";

            // A default client from the factory; the POST below goes to LiveUrl from settings.
            var client = _httpClientFactory.CreateClient();
            var response = await client.PostAsync(paymentSettings.LiveUrl, new StringContent(requestXml, Encoding.UTF8, "text/xml"));
            // The whole response body is loaded as XML; a body that is not well-formed XML makes
            // LoadXml throw, so no result is returned in that case.
            var responseContent = await response.Content.ReadAsStringAsync();
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(responseContent);
            // The first check requires CC5Response/Response to be present and exactly "Approved".
            // Otherwise the bank's ErrMsg is returned as the error, or a fixed message when ErrMsg
            // is missing or empty.
            if (xmlDocument.SelectSingleNode("CC5Response/Response") == null ||
                xmlDocument.SelectSingleNode("CC5Response/Response").InnerText != "Approved")
            {
                var errorMessage = xmlDocument.SelectSingleNode("CC5Response/ErrMsg")?.InnerText ?? string.Empty;
                if (string.IsNullOrEmpty(errorMessage))
                    errorMessage = "Bankadan hata mesajı alınamadı.";
                refund.AddError(errorMessage);
                return refund;
            }

            // The second check requires ProcReturnCode "00", with the same error handling; a reply
            // that passes the first check can still fail here.
            if (xmlDocument.SelectSingleNode("CC5Response/ProcReturnCode") == null ||
                xmlDocument.SelectSingleNode("CC5Response/ProcReturnCode").InnerText != "00")
            {
                var errorMessage = xmlDocument.SelectSingleNode("CC5Response/ErrMsg")?.InnerText ?? string.Empty;
                if (string.IsNullOrEmpty(errorMessage))
                    errorMessage = "Bankadan hata mesajı alınamadı.";
                refund.AddError(errorMessage);
                return refund;
            }

            // The status becomes Refunded only when the reply carries a non-empty TransId. An
            // approved reply without one returns a result with no errors and no status change.
            var transactionId = xmlDocument.SelectSingleNode("CC5Response/TransId")?.InnerText ?? string.Empty;
            if (!string.IsNullOrEmpty(transactionId))
                refund.NewPaymentStatus = PaymentStatus.Refunded;
            return refund;
        }

        /// <summary>
        /// Voids a payment
        /// </summary>
        /// <param name="voidPaymentRequest">Request</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<VoidPaymentResult> VoidAsync(VoidPaymentRequest voidPaymentRequest)
        {
            // Void always fails with this message, which matches SupportVoid being false.
            var result = new VoidPaymentResult();

            result.Errors.Add("Void method not supported");
            return Task.FromResult(result);
        }

        /// <summary>
        /// Process recurring payment
        /// </summary>
        /// <param name="processPaymentRequest">Payment info required for an order processing</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<ProcessPaymentResult> ProcessRecurringPaymentAsync(ProcessPaymentRequest processPaymentRequest)
        {
            // Recurring payments are rejected, which matches RecurringPaymentType.NotSupported.
            var result = new ProcessPaymentResult();

            result.Errors.Add("Recurring payment not supported");
            return Task.FromResult(result);
        }

        /// <summary>
        /// Cancels a recurring payment
        /// </summary>
        /// <param name="cancelPaymentRequest">Request</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<CancelRecurringPaymentResult> CancelRecurringPaymentAsync(CancelRecurringPaymentRequest cancelPaymentRequest)
        {
            // Cancelling a recurring payment is rejected for the same reason.
            var result = new CancelRecurringPaymentResult();

            result.Errors.Add("Recurring payment not supported");
            return Task.FromResult(result);
        }



        /// <summary>
        /// Gets a value indicating whether customers can complete a payment after order is placed but not completed (for redirection payment methods)
        /// </summary>
        /// <param name="order">Order</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public Task<bool> CanRePostProcessPaymentAsync(Order order)
        {
            // Always true, so the shopper may retry the redirect for an unpaid order;
            // PostProcessPaymentAsync then rebuilds the form from the card data still stored on
            // the order.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Validate payment form
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>List of validating errors</returns>
        public Task<IList<string>> ValidatePaymentFormAsync(IFormCollection form)
        {
            // A null form throws at once instead of returning warnings.
            if (form == null)
                throw new ArgumentNullException(nameof(form));

            var warnings = new List<string>();
            // The validator gets the localization service so its error messages come from locale
            // resources.
            var validator = new PaymentInfoValidator(_localizationService);
            // Maps the checkout form's field names onto the model; these names must match the
            // inputs rendered by the payment info view.
            var model = new PaymentInfoModel
            {
                CardholderName = form["cardName"],
                CardNumber = form["cardNumber"],
                CardCode = form["cardCvv"],
                ExpireMonth = form["cardMonth"],
                ExpireYear = form["cardYear"],
            };

            // Every failed rule adds its message, so the shopper sees all problems at once, and an
            // empty list means the form passed.
            var validationResult = validator.Validate(model);
            if (!validationResult.IsValid)
                warnings.AddRange(validationResult.Errors.Select(error => error.ErrorMessage));
           

            return Task.FromResult<IList<string>>(warnings);
        }

        /// <summary>
        /// Get payment information
        /// </summary>
        /// <param name="form">The parsed form values</param>
        /// <returns>A task that represents the asynchronous operation</returns>
        public async Task<ProcessPaymentRequest> GetPaymentInfoAsync(IFormCollection form)
        {
            // Spaces are removed from the card number, for example "1234 5678" becomes "12345678",
            // so a number typed in groups still validates and posts as digits only.
            var paymentInfo = new ProcessPaymentRequest
            {
                CreditCardType = form["CreditCardType"],
                CreditCardName = form["cardName"],
                CreditCardNumber = form["cardNumber"].ToString().Replace(" ", string.Empty).Trim(),
                CreditCardCvv2 = form["cardCvv"],
            };
            // The bank order must already be in the session; it is read without a null check and
            // written to further down.
            var paymentOrder = await _httpContextAccessor.HttpContext.Session.GetAsync<HalkBankPosOrder>(HalkBankPosDefault.PAYMENT_SESSION_ORDER);
            // The installment table shown at checkout is read from the session to find the amount
            // for the chosen count.
            var installmentViewModel = await _httpContextAccessor.HttpContext.Session.GetAsync<InstallmentViewModel>(HalkBankPosDefault.INSTALLMENTS_SESSION_KEY_VIEW_MODEL);

            // An empty or non-numeric month leaves CreditCardExpireMonth at its default; the year
            // below follows the same rule.
            if (!string.IsNullOrWhiteSpace(form["cardMonth"]))
            {
                if (int.TryParse(form["cardMonth"], out var expireMonth))
                    paymentInfo.CreditCardExpireMonth = expireMonth;
            }

            if (!string.IsNullOrWhiteSpace(form["cardYear"]))
            {
                if (int.TryParse(form["cardYear"], out var expireYear))
                    paymentInfo.CreditCardExpireYear = expireYear;
            }

            // When a parsable installment count is posted, it and its matching total replace the
            // session values; when the field is absent, the bank order keeps its earlier
            // installment and amount.
            if (!string.IsNullOrWhiteSpace(form["NumberOfInstallment"]))
            {
                if (int.TryParse(form["NumberOfInstallment"], out var installment))
                {
                    paymentOrder.Installment = installment;
                    // Only the first matching row is used. For example, choosing 3 with a row for
                    // 3 whose TotalAmountValue is 103.00 sets PaymentAmount to 103.00; if no row
                    // matches, the amount stays as it was.
                    foreach (var item in installmentViewModel.InstallmentItems.Where(item => item.Installment == installment))
                    {
                        paymentOrder.PaymentAmount = item.TotalAmountValue;
                        break;
                    }
                }
            }

            // A JSON copy with the card number and CVV masked is what gets stored on the bank
            // order as PaymentInfo.
            var paymentInfoLog = JObject.FromObject(paymentInfo);
            paymentInfoLog[nameof(paymentInfo.CreditCardNumber)] = "****";
            paymentInfoLog[nameof(paymentInfo.CreditCardCvv2)] = "***";
            paymentOrder.PaymentInfo = JsonConvert.SerializeObject(paymentInfoLog);
            // Saving to the database and the session here is what lets PostProcessPaymentAsync
            // find the installment and amount later.
            await _bankOrderService.UpdateBankOrder(paymentOrder);
            await _httpContextAccessor.HttpContext.Session.SetAsync(HalkBankPosDefault.PAYMENT_SESSION_ORDER, paymentOrder);
            // Has nopCommerce assign the order GUID on the request before it is stored.
            await _paymentService.GenerateOrderGuidAsync(paymentInfo);
            // The full request, not the masked log copy, is kept in the session under
            // "OrderPaymentInfo".
            await _httpContextAccessor.HttpContext.Session.SetAsync("OrderPaymentInfo", paymentInfo);

            return paymentInfo;
        }

        /// <summary>
        /// Gets a route for provider configuration
        /// </summary>
        /// <returns>A task that represents the asynchronous operation</returns>
        public override string GetConfigurationPageUrl()
        {
            // Resolves the plugin's named configuration route with a URL helper for the current
            // action context.
            return _urlHelperFactory.GetUrlHelper(_actionContextAccessor.ActionContext).RouteUrl(HalkBankPosDefault.CONFIGURATION_ROUTE_NAME);
        }

        /// <summary>
        /// Install the plugin
        /// </summary>
        /// <returns>A task that represents the asynchronous operation</returns>
        public override async Task InstallAsync()
        {
            //settings
            var settings = new HalkBankPosSettings
            {
                AdditionalFee = 0,
                AdditionalFeePercentage = false,
                ProcessModeId = (int)ProcessMode.Test,
                StoreTypeId = (int)PaymentType.Treed,
                StoreKey = "YOUR_STORE_KEY",
                LiveUrl = " https://entegrasyon.asseco-see.com.tr/fim/api",
                ThreeDUrl = " https://entegrasyon.asseco-see.com.tr/fim/est3Dgate",
                Password = "YOUR_PASSWORD",
                ClientId = "YOUR_CLIENT_ID",
                Name = "Isbank 3D TEST",
              
            };
            // Saves the default settings: test mode, plain 3D store type, zero fee, and the
            // gateway endpoints.
            await _settingService.SaveSettingAsync(settings);
            var languages = await _languageService.GetAllLanguagesAsync();
            // The same Turkish text is written for every installed language, so all languages
            // start with identical values.
            foreach (var language in languages)
            {
                // Entries are set through the indexer, so a key that appears twice keeps its last
                // value; "Plugin.Payments.HalkBankPos.Installments.Field.Installment" ends up as
                // "Taksitler".
                await _localizationService.AddOrUpdateLocaleResourceAsync(new Dictionary<string, string>
                {
                    ["Plugin.Payments.HalkBankPos.Field.ClientId"] = "Firma No",
                    ["Plugin.Payments.HalkBankPos.Field.ClientId.hint"] = "Firma No",
                    ["Plugin.Payments.HalkBankPos.Field.ThreeDUrl"] = "3D Url",
                    ["Plugin.Payments.HalkBankPos.Field.ThreeDUrl.hint"] = "3D Url",
                    ["Plugin.Payments.HalkBankPos.Field.LiveUrl"] = "Base Url",
                    ["Plugin.Payments.HalkBankPos.Field.LiveUrl.hint"] = "Base Url",
                    ["Plugin.Payments.HalkBankPos.Field.Password"] = "Şifre",
                    ["Plugin.Payments.HalkBankPos.Field.Password.hint"] = "Şifre",
                    ["Plugin.Payments.HalkBankPos.Field.ProcessModeId"] = "İşlem Tipi",
                    ["Plugin.Payments.HalkBankPos.Field.ProcessModeId.hint"] = "İşlem Tipi",
                    ["Plugin.Payments.HalkBankPos.Field.StoreTypeId"] = "Hesap Tipi",
                    ["Plugin.Payments.HalkBankPos.Field.StoreTypeId.Hint"] = "Mağaza Anahtarı",
                    ["Plugin.Payments.HalkBankPos.Field.StoreKey.Hint"] = "Mağaza Anahtarı",
                    ["Plugin.Payments.HalkBankPos.Field.StoreKey"] = "Mağaza Anahtarı",
                    ["Plugin.Payments.HalkBankPos.Field.DescriptionText"] = "Halk Bankası ile ödeme almanızı Sağlar",
                    ["Plugin.Payments.HalkBankPos.Field.DescriptionText.Hint"] = "Halk Bankası ile ödeme almanızı Sağlar",
                    ["Plugin.Payments.HalkBankPos.Field.AdditionalFee"] = "Ek Ücret",
                    ["Plugin.Payments.HalkBankPos.Field.AdditionalFee.Hint"] = "Ek Ücret",
                    ["Plugin.Payments.HalkBankPos.Field.AdditionalFeePercentage"] = "Ek Ücret Yüzde Kullan",
                    ["Plugin.Payments.HalkBankPos.Field.AdditionalFeePercentage.Hint"] = "Ek Ücret Yüzde Kullan",
                    ["Plugin.Payments.HalkBankPos.Field.Installments"] = "Taksit Var mı?",
                    ["Plugin.Payments.HalkBankPos.Field.Installments.Hint"] = "Taksit Var mı?",
                    ["Plugin.Payments.HalkBankPos.Field.Force3D"] = "3D Güvenlik",
                    ["Plugin.Payments.HalkBankPos.Field.Force3D.Hint"] = "Anlaşmanız eğer 3d'siz ödemeyi destekliyorsa aktif yapınız.",
                    ["Plugin.Payments.HalkBankPos.Field.Name"] = "Bayi Adı",
                    ["Plugin.Payments.HalkBankPos.Field.Name.Hint"] = "Bayi Adı",
                    ["Plugin.Payments.HalkBankPos.Field.TestUrl"] = "Secure Url",
                    ["Plugin.Payments.HalkBankPos.Field.TestUrl.Hint"] = "Secure Url",
                    ["Plugin.Payments.HalkBankPos.Field.StoreType"] = "Güvenlik Tipi",
                    ["Plugin.Payments.HalkBankPos.Field.StoreType.Hint"] = "Güvenlik Tipi",
                    ["Plugin.Payments.HalkBankPos.Field.Installment"] = "Taksit Sayısı",
                    ["Plugin.Payments.HalkBankPos.Field.IsInstallment"] = "Taksit var mı?",
                    ["Plugin.Payments.HalkBankPos.Field.IsInstallment.hint"] = "Taksit var mı?",
                    ["plugin.payments.HalkBankPos.Field.MaxInstallment"] = "Max Taksit Sayısı ",
                    ["plugin.payments.HalkBankPos.Field.MaxInstallment.hint"] = "Max Taksit Sayısı",
                    ["Plugin.Payments.HalkBankPos.Field.Rate"] = "Taksit Oranı",
                    ["Plugin.Payments.HalkBankPos.Field.Category"] = "Kategori",

                    ["Plugin.Payments.HalkBankPos.Field.CurrencyId"] = "Para Birimi Seç",
                    ["Plugin.Payments.HalkBankPos.Field.CurrencyId.hint"] = "Para Birimi Seçersen tahsilat o para biriminden olacak",


                    ["Plugin.Payments.HalkBankPos.Field.SearchCustomerEmail"] = "Müşteri Email",
                    ["Plugin.Payments.HalkBankPos.Field.SearchOrderNumber"] = "Sipariş Numarası",

                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.Id"] = "#ID#",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.Email"] = "Email",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.CustomerName"] = "Customer Name",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.OrderNumber"] = "Order Number",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.PaidDate"] = "PaidDate",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.TotalAmount"] = "TotalAmount",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.RefundResponse"] = "İade Sonucu",


                    ["Plugin.Payments.HalkBankPos.Installments.Field.Installment"] = "Taksit Sayısı",
                    ["Plugin.Payments.HalkBankPos.Installments.Field.Rate"] = "Oran",

                    //Kategoriler altta listeleniyor
                    ["Plugin.Payments.HalkBankPos.Installments.Field.Installment"] = "Taksitler",
                    //Kategoriler altta listeleniyor

                    ["Plugin.Payments.HalkBankPos.Category.Installments.Field.Id"] = "Kategori ID",
                    ["Plugin.Payments.HalkBankPos.Category.Installments.Field.Name"] = "Kategori Adı",
                    ["Plugin.Payments.HalkBankPos.Category.Installments.Field.Installment"] = "Kategori Taksit Sayısı",
                    ["Plugin.Payments.HalkBankPos.Category.Installments.Field.Rate"] = "Kategori Taksit Oranı",
                    ["plugin.payments.HalkBankPos.Category.Installments.Field.CategoryName"] = "Kategori Adı",

                    ["Plugin.Payments.HalkBankPos.Admin.Order.Title"] = "Order Detail",
                    ["Plugin.Payments.HalkBankPos.Admin.Order.Description"] = "Description",
                    ["Plugin.Payments.HalkBankPos.Admin.Order.Query"] = "Query",
                    ["Plugin.Payments.HalkBankPos.Admin.Menu.Title"] = "Halk Bankası",

                    ["Plugin.Payments.HalkBankPos.Admin.Menu.List"] = "List",
                    ["Plugin.Payments.HalkBankPos.PaymentMethodDescription"] = "Halk Bankası ile ödeme almanızı Sağlar",
                    ["Plugin.Payments.HalkBankPos.PaymentMethodDescription.Hint"] = "Halk Bankası ile ödeme almanızı Sağlar",

                    ["plugin.payments.HalkBankPos.Installments"] = "Taksit Tablosu",
                    ["plugin.payments.HalkBankPos.EmptyInstalment"] = "Taksit Kullanılmaz",

                    //Sayfa
                    ["Plugin.Payments.HalkBankPos.InstallmentRequired"] = "Taksit Seçiniz",
                    ["Plugin.payments.HalkBankPos.InstallmentEmpty"] = "Peşin",
                    ["Plugin.payments.HalkBankPos.InstallmentDisplay"] = "Taksit",
                    ["Plugin.Payments.installment.Description"] = "description",
                    ["Plugin.Payments.HalkBankPos.InstallmentNumber"] = "Taksit Sayısı",
                    ["Plugin.Payments.HalkBankPos.Price"] = "Taksit Tutarı",
                    ["Plugin.Payments.HalkBankPos.TotalPrice"] = "Toplam Tutar",
                    ["Plugin.Payments.HalkBankPos.BankOrder.Field.BankResponse"] = "İşlem Sonucu",
                    ["Plugin.Payments.HalkBankPos.ExpirationDate"] = "Son Kullanma Tarihi",
                    ["Plugin.Payments.HalkBankPos.Code"] = "Son Kullanma Tarihi",
                    ["Plugin.Payments.HalkBankPos.month"] = "Ay",
                    ["Plugin.Payments.HalkBankPos.Year"] = "Yıl",
                    //admin pages
                    ["Plugin.Payments.HalkBankPos.Admin.Common.Back"] = "Taksit Listesi",
                    ["Admin.Common.Installments"] = "Taksit Ekle",
                    ["Admin.Configuration.HalkBankPos.Installment.BackToList"] = "Taksit Listesine Dön",
                    ["Admin.Configuration.HalkBankPos.Installment.EditDetails"] = "Taksit Detayları",




                    ["Admin.HalkBankPos.Category.Installment.list"] = "Kategori Taksit Listesi",
                    ["Admin.Configuration.HalkBankPos.Installment.CreateCategory"] = "Taksit Oluştur",

                    ["Admin.Customers.BankOrder"] = "Liste",//Taksit Subelist - Menu


                    ["Admin.Common.Taksitler"] = "Taksitler",
                    ["Admin.Common.Category.Installment "] = "Kategori Taksitler",
                    ["Admin.Common.Category.Taksitler"] = "Kategori Taksitler",


                    ["Enums.Nop.Plugin.Payments.HalkBankPos.Enums.PaymentType.Treed"] = "3D",
                    ["Enums.Nop.Plugin.Payments.HalkBankPos.Enums.PaymentType.TreedPay"] = "3D_PAY",
                    ["Enums.Nop.Plugin.Payments.HalkBankPos.Enums.PaymentType.TreedPayHosting"] = "3D_PAY_HOSTING",
                    ["Enums.Nop.Plugin.Payments.HalkBankPos.Enums.ProcessMode.Test"] = "Test",
                    ["Enums.Nop.Plugin.Payments.HalkBankPos.Enums.ProcessMode.Live"] = "Canlı",

                    ["Plugin.Payment.Force3D"] = "3D Doğrulama Kullan",
                    ["Payment.DisplayForce3D"] = "3D Dogrulama Kullanma",

                }, language.Id);
            }
            // Looks up the synchronization task by type. If it is missing, it is inserted enabled;
            // if it exists but is disabled, it is re-enabled; an enabled existing task is left as
            // it is, interval included.
            var scheduleTask = await _scheduleTaskService.GetTaskByTypeAsync(HalkBankPosDefault.SynchronizationTask);
            if (scheduleTask == null)
                //add a task to the database
                await _scheduleTaskService.InsertTaskAsync(new ScheduleTask
                {
                    Enabled = true,
                    Name = HalkBankPosDefault.SynchronizationTaskName,
                    Seconds = HalkBankPosDefault.DefaultSynchronizationPeriod * 60 * 60,
                    Type = HalkBankPosDefault.SynchronizationTask
                });
            else if (!scheduleTask.Enabled)
            {
                //or enable it if the task already exists in the database and it is disabled
                scheduleTask.Enabled = true;
                // The period is in hours and is converted to seconds, for example a period of 2
                // gives 2 * 60 * 60 = 7200 seconds.
                scheduleTask.Seconds = HalkBankPosDefault.DefaultSynchronizationPeriod * 60 * 60;
                await _scheduleTaskService.UpdateTaskAsync(scheduleTask);
            }

            // The notification email is queued before base.InstallAsync, so a failure in it stops
            // the plugin from being marked installed.
            await CreateMessageAsync(true);
            // The base call records the plugin as installed in nopCommerce.
            await base.InstallAsync();
        }

        /// <summary>
        /// Uninstall the plugin
        /// </summary>
        /// <returns>A task that represents the asynchronous operation</returns>
        public override async Task UninstallAsync()
        {
            //settings
            await _settingService.DeleteSettingAsync<HalkBankPosSettings>();
            
            //locales
            await _localizationService.DeleteLocaleResourcesAsync("Plugin.Payments.HalkBankPos");
            // Resources are removed by name prefix, one call for the plugin's keys and one for its
            // enum labels.
            await _localizationService.DeleteLocaleResourcesAsync("Enums.Nop.Plugin.Payments.HalkBankPos");
            // The uninstall notification is queued before the base call, as in InstallAsync.
            await CreateMessageAsync(false);
            await base.UninstallAsync();
        }

        /// <summary>
        /// Gets a type of a view component for displaying plugin in public store
        /// </summary>
        /// <returns>View component type</returns>
        public Type GetPublicViewComponent()
        {
            // This component renders the card entry form at checkout; its field names feed
            // ValidatePaymentFormAsync and GetPaymentInfoAsync.
            return typeof(PaymentInfoComponent);
        }

        /// <summary>
        /// Gets payment method description that will be displayed on checkout pages in the public store
        /// </summary>
        /// <remarks>
        /// return description of this payment method to be display on "payment method" checkout step. good practice is to make it localizable
        /// for example, for a redirection payment method, description may be like this: "You will be redirected to HalkBankPosst site to complete the payment"
        /// </remarks>
        /// <returns>A task that represents the asynchronous operation</returns>
        public async Task<string> GetPaymentMethodDescriptionAsync()
        {
            // The text comes from the PaymentMethodDescription resource added at install.
            return await _localizationService.GetResourceAsync("Plugin.Payments.HalkBankPos.PaymentMethodDescription");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether capture is supported
        /// </summary>
        public bool SupportCapture => false;

        /// <summary>
        /// Gets a value indicating whether partial refund is supported
        /// </summary>
        public bool SupportPartiallyRefund => false;

        /// <summary>
        /// Gets a value indicating whether refund is supported
        /// </summary>
        public bool SupportRefund => true;

        /// <summary>
        /// Gets a value indicating whether void is supported
        /// </summary>
        public bool SupportVoid => false;

        /// <summary>
        /// Gets a recurring payment type of payment method
        /// </summary>
        public RecurringPaymentType RecurringPaymentType => RecurringPaymentType.NotSupported;

        /// <summary>
        /// Gets a payment method type
        /// </summary>
        public PaymentMethodType PaymentMethodType => PaymentMethodType.Redirection;

        /// <summary>
        /// Gets a value indicating whether we should display a payment information page for this plugin
        /// </summary>
        public bool SkipPaymentInfo => false;


        /// <summary>
        /// Keeps the widget visible in the admin widget list.
        /// </summary>
        public bool HideInWidgetList => false;

        /// <summary>
        /// Registers the widget for the admin order details block only.
        /// </summary>
        public Task<IList<string>> GetWidgetZonesAsync()
        {
            //you can put a widget in any zone
            return Task.FromResult<IList<string>>(new List<string> { AdminWidgetZones.OrderDetailsBlock });
        }

        /// <summary>
        /// Returns the same component whatever zone is asked for, since only one zone is
        /// registered.
        /// </summary>
        public Type GetWidgetViewComponent(string widgetZone)
        {
            return typeof(WidgetOrderViewComponents);
        }


        #region Menü

        /// <summary>
        /// Sets the title of the node it receives, then adds one plugin node with two admin
        /// children, the configuration page and the bank order list.
        /// </summary>
        public async Task ManageSiteMapAsync(SiteMapNode rootNode)
        {
            rootNode.Title = "Third party plugins";
            var pluginNode = new SiteMapNode()
            {
                SystemName = HalkBankPosDefault.SystemName,
                Title = await _localizationService.GetResourceAsync("Plugin.Payments.HalkBankPos.Admin.Menu.Title"),
                Visible = true,
                IconClass = "far fa-credit-card",
            };

            
            var childNodes = new List<SiteMapNode>
                {
                    new SiteMapNode()
                    {
                        // The SystemName and Title here are literal strings, while the second
                        // child's title comes from a locale resource.
                        SystemName ="configration",
                        Title ="Yapılandırma",
                        IconClass ="far fa-odt-circle",
                        Visible = true,
                        ActionName = "Configure",
                        ControllerName = "HalkBankConfigure",
                        RouteValues = new RouteValueDictionary() { { "area", "Admin" } },
                    },
                    new SiteMapNode()
                    {
                        SystemName = "List",
                        Title = await _localizationService.GetResourceAsync("Plugin.Payments.HalkBankPos.Admin.Menu.List"),
                        IconClass = "far fa-odt-circle",
                        Visible = true,
                        ActionName = "List",
                        ControllerName = "HalkBankOrder",
                        RouteValues = new RouteValueDictionary() { { "area", "Admin" } },
                    },
                };
            // The children are attached before the plugin node is added under the root.
            pluginNode.ChildNodes = childNodes;
            rootNode.ChildNodes.Add(pluginNode);
        }
        #endregion




        #endregion
    }
}
