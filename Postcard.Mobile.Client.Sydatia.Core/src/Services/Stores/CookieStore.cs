/*
 * Keeps the authentication cookie as JSON in SecureStorage. A cookie still held under the same key
 * in plain Preferences is moved into secure storage the first time it is read, and saving or
 * clearing always removes the plain copy.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Stores;

public class CookieStore : ICookieStore
{
    private const string CookieKey = "mobilepostcard_auth_cookie_key";

    private static readonly PostCookie CookieDefault;

    public Task ClearAsync(CancellationToken cancellationToken = default)
    {
        SecureStorage.Default.Remove(CookieKey);
        Preferences.Remove(CookieKey);
        return Task.CompletedTask;
    }

    public async Task<PostCookie> RetrieveAsync(CancellationToken cancellationToken = default)
    {
        var json = await SecureStorage.Default.GetAsync(CookieKey);
        if (json == null && Preferences.ContainsKey(CookieKey))
        {
            json = Preferences.Get(CookieKey, null);
            Preferences.Remove(CookieKey);
            if (json != null)
            {
                await SecureStorage.Default.SetAsync(CookieKey, json);
            }
        }

        // If neither store has JSON, CookieDefault is round-tripped through JSON to produce the
        // result.
        return (json ?? CookieDefault.ToJson()).ToObject<PostCookie>();
    }

    public async Task SaveAsync(PostCookie cookie, CancellationToken cancellationToken = default)
    {
        var json = cookie.ToJson();
        // Deleting the plain copy first keeps RetrieveAsync from migrating an older cookie back
        // in.
        Preferences.Remove(CookieKey);
        if (json == null)
        {
            SecureStorage.Default.Remove(CookieKey);
            return;
        }

        await SecureStorage.Default.SetAsync(CookieKey, json);
    }
}
