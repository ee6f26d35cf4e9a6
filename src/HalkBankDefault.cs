/*
 * Static expression-bodied properties giving a plugin system name, two checkout route names, and
 * app-relative paths for Vue, a Vue input-mask add-on and Axios, all under the
 * Payments.FinansBankPos plugin folder.
 */
namespace Nop.Plugin.Payments.HalkBankPos;

public static class HalkBankDefault
{
    public static string SystemName => "Payments.FinansBankPos";
    public static string OnePageCheckoutRouteName => "CheckoutOnePage";
    public static string CheckoutRouteName => "CheckoutPaymentInfo";
    public static string VuePath => "~/Plugins/Payments.FinansBankPos/Scripts/vue.min.js";
    public static string VueMaskPath => "~/Plugins/Payments.FinansBankPos/Scripts/vue-the-mask.js";
    public static string AxiosPath => "~/Plugins/Payments.FinansBankPos/Scripts/axios.min.js";
}
