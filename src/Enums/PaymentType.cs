/*
 * Names three payment types, each fixed to an explicit numeric value.
 */
namespace Nop.Plugin.Payments.HalkBankPos.Enums
{
    public enum PaymentType
    {
        Treed = 10,
        TreedPay = 20,
        TreedPayHosting= 30
    }
}
