// Stand-in for the vendor's licence client: the licence server's reply.
namespace LicenceProtected.Models.Models;

public class LicenceResponseDTO
{
    public int Id { get; set; }
    public string LicenseKey { get; set; }
    public double ExpiredDay { get; set; }
    public bool IsTrial { get; set; }
}
