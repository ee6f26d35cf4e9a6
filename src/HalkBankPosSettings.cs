/*
 * Per-store settings record for this payment plugin, loaded and saved through the nopCommerce
 * setting service; it holds the gateway credentials, endpoint URLs, fee, installment, mode and
 * currency options.
 */
using Nop.Core.Configuration;

namespace Nop.Plugin.Payments.HalkBankPos;

public class HalkBankPosSettings : ISettings
{
    public string ClientId { get; set; }
    
    public string Name { get; set; }
    
    public string Password { get; set; }
    
    public string StoreKey { get; set; }
    
    public int StoreTypeId { get; set; }
    
    public string ThreeDUrl { get; set; }
    
    public string LiveUrl { get; set; }
    
    public decimal AdditionalFee { get; set; }
    
    public bool AdditionalFeePercentage { get; set; }
    
    public int MaxInstallment { get; set; }
    
    public bool IsInstallment { get; set; }
    
    public int ProcessModeId { get; set; }
    /// <summary>
    /// Filled with the licence key returned when the scheduled licence check first registers a
    /// trial licence.
    /// </summary>
    public string NopCommerceNumber { get; set; }
    
    public int CurrencyId { get; set; }
    
    /// <summary>
    /// Cleared when a trial licence reaches zero days, and set again when a paid licence reports
    /// zero days.
    /// </summary>
    public bool Enable { get; set; }
}
