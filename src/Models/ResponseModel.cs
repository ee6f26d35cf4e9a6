/*
 * Holds the bank's 3D post-back as raw strings, amount and taksit included, so any parsing falls
 * to the code that reads it. HASHPARAMS lists field names separated by colons. Joining those
 * fields' values in that order gives HASHPARAMSVAL, and HASH is the Base64 SHA-1 of HASHPARAMSVAL
 * followed by the store key, as Bank.Sign builds it. The stub gate posts to the success address
 * only when mdStatus is 1 to 4.
 */
namespace Nop.Plugin.Payments.HalkBankPos.Models;

/// <summary>
/// Fields the bank posts back to the 3D success address, named as the bank names them.
/// </summary>
public class ResponseModel
{
    public string oid { get; set; }
    public string cavv { get; set; }
    public string userid { get; set; }
    public string encoding { get; set; }
    public string currency { get; set; }
    public string dsId { get; set; }
    public string callbackCall { get; set; }
    public string amount { get; set; }
    public string eci { get; set; }
    public string maskedCreditCard { get; set; }
    public string islemtipi { get; set; }
    public string merchantName { get; set; }
    public string failUrl { get; set; }
    public string email { get; set; }
    public string clientIp { get; set; }
    public string clientid { get; set; }
    public string MaskedPan { get; set; }
    public string taksit { get; set; }
    public string okUrl { get; set; }
    public string md { get; set; }
    public string lang { get; set; }
    public string xid { get; set; }
    public string HASH { get; set; }
    public string rnd { get; set; }
    public string cv2 { get; set; }
    public string HASHPARAMSVAL { get; set; }
    public string HASHPARAMS { get; set; }
    public string mdStatus { get; set; }
    public string mdErrorMsg { get; set; }
    public string Ecom_Payment_Card_ExpDate_Month { get; set; }
    public string Ecom_Payment_Card_ExpDate_Year { get; set; }
}
