// Stand-in for nopCommerce 4.70: Nop.Core.IWebHelper, request URLs and client address.
namespace Nop.Core;

/// <summary>
/// Represents a web helper
/// </summary>
public interface IWebHelper
{
    /// <summary>
    /// Gets the store location ending with a slash, e.g. "http://host/"
    /// </summary>
    string GetStoreLocation(bool? useSsl = null);

    /// <summary>
    /// Gets the store host ending with a slash, e.g. "http://host/"
    /// </summary>
    string GetStoreHost(bool useSsl);

    string GetCurrentIpAddress();

    string GetThisPageUrl(bool includeQueryString);
}
