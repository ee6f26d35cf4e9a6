// Stand-in for nopCommerce 4.70: Nop.Core.Http.Extensions.SessionExtensions, objects kept in session as JSON.
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Nop.Core.Http.Extensions;

/// <summary>
/// Represents extensions of ISession
/// </summary>
public static class SessionExtensions
{
    /// <summary>
    /// Stores value under key as JSON (null is stored as null)
    /// </summary>
    public static async Task SetAsync<T>(this ISession session, string key, T value)
    {
        await session.LoadAsync();
        session.SetString(key, JsonConvert.SerializeObject(value));
    }

    /// <summary>
    /// Reads the value stored under key, or default when there is none
    /// </summary>
    public static async Task<T> GetAsync<T>(this ISession session, string key)
    {
        await session.LoadAsync();
        var value = session.GetString(key);
        return value == null ? default : JsonConvert.DeserializeObject<T>(value);
    }
}
