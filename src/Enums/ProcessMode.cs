/*
 * Test is 1 and Live is 0, so an unset ProcessMode means Live.
 */
namespace Nop.Plugin.Payments.HalkBankPos.Enums
{

    public enum ProcessMode
    {
        Test = 1,
        Live = 0
    }
   
}
