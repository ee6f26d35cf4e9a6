/*
 * Holds the HalkBankPos plugin's shared names: a view component name, session keys, route names,
 * the system name, script and stylesheet locations, and the name and default period of a scheduled
 * task. It is only constants and read-only properties, so it has no state and no call order.
 */
using Nop.Services.Common;

namespace Nop.Plugin.Payments.HalkBankPos;

/// <summary>
/// Represents plugin constants
/// </summary>
public static class HalkBankPosDefault
{
    /// <summary>
    /// Name of the order widget view component
    /// </summary>
    public const string WIDGET_ORDER_VIEW_COMPONENT = "WidgetOrderViewComponents";

    /// <summary>
    /// Key to store in session for installments viewmodel
    /// </summary>
    public const string INSTALLMENTS_SESSION_KEY_VIEW_MODEL = "InstallmentsViewModel";

    /// <summary>
    /// Key to store in session for payment session order details
    /// </summary>
    public const string PAYMENT_SESSION_ORDER = "HalkBankPosOrder";

    /// <summary>
    /// These are declared const rather than as properties, so they are compile-time values and can
    /// be used where C# requires constants, such as attribute arguments.
    /// </summary>
    public const string CONFIGURATION_ROUTE_NAME = "Configuration";
    public const string SUCCESS_ROUTE_NAME = "Success";
    public const string FAIL_ROUTE_NAME = "ThreeDResultFail";
    public const string THREE_D_PAYMENT = "ThreeDPayment";
    public const string BIN_CONTROL = "BinControl";
    public static string SystemName => "Payments.HalkBankPos";
    public static string OnePageCheckoutRouteName => "CheckoutOnePage";
    public static string CheckoutRouteName => "CheckoutPaymentInfo";
    /// <summary>
    /// The "~/" prefix marks these paths as relative to the application root. They match the
    /// HalkBankDefault paths except that they sit under the Payments.HalkBankPos folder.
    /// </summary>
    public static string VuePath => "~/Plugins/Payments.HalkBankPos/Scripts/vue.min.js";
    public static string VueMaskPath => "~/Plugins/Payments.HalkBankPos/Scripts/vue-the-mask.js";
    public static string AxiosPath => "~/Plugins/Payments.HalkBankPos/Scripts/axios.min.js";
    /// <summary>
    /// This is a fully qualified type name stored as a string.
    /// </summary>
    public static string SynchronizationTask => "Nop.Plugin.Payments.HalkBankPos.Services.CheckDeliveryConfirmationTask";
    public static int DefaultSynchronizationPeriod => 24;
    public static string SynchronizationTaskName => "Synchronization (HalkBankPos)";
    public static string InstallmentTableStylePath => "~/Plugins/Payments.HalkBankPos/Content/installment.css";
    public static string CreditCardStylePath => "~/Plugins/Payments.HalkBankPos/Content/credicart.css";
    public static string SweetAlertScriptPath => "//cdn.jsdelivr.net/npm/sweetalert2@11";
}
