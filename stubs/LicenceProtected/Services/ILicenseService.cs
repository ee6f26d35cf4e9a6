// Stand-in for the vendor's licence client: the calls to the licence server.
using LicenceProtected.Models.Models;

namespace LicenceProtected.Services;

public interface ILicenseService
{
    Task<LicenceResponseDTO> InsertLicenseAsync(LicenceCreateDTO licence);

    Task<LicenceResponseDTO> UpdateLicenseAsync(int id, string pluginName);
}
