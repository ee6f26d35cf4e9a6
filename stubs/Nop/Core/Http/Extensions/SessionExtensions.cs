// Stand-in for nopCommerce 4.70: Nop.Core.Http.Extensions.SessionExtensions, objects kept in session as JSON.
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace Nop.Core.Http.Extensions;

public static class SessionExtensions
{
    public static async Task SetAsync<T>(this ISession session, string key, T value)
    {
        await session.LoadAsync();
        session.SetString(key, JsonConvert.SerializeObject(value));
    }

    public static async Task<T> GetAsync<T>(this ISession session, string key)
    {
        await session.LoadAsync();
        var value = session.GetString(key);
        return value == null ? default : JsonConvert.DeserializeObject<T>(value);
    }
}
