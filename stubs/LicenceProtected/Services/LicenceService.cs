// Stand-in for the vendor's licence client: a licence server that refuses every call, so no licence or key is ever given.
using LicenceProtected.Models.Models;

namespace LicenceProtected.Services;

public class LicenceService : ILicenseService
{
    public Task<LicenceResponseDTO> InsertLicenseAsync(LicenceCreateDTO licence)
    {
        return Task.FromResult<LicenceResponseDTO>(null);
    }

    public Task<LicenceResponseDTO> UpdateLicenseAsync(int id, string pluginName)
    {
        return Task.FromResult<LicenceResponseDTO>(null);
    }
}
