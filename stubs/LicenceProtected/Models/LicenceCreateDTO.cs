// Stand-in for the vendor's licence client: the registration request of a store's plug-in.
namespace LicenceProtected.Models.Models;

public class LicenceCreateDTO
{
    public string DomainName { get; set; }
    public string PluginName { get; set; }
    public string StoreName { get; set; }
    public string Version { get; set; }
    public bool IsActive { get; set; }
    public bool IsTrial { get; set; }
}
