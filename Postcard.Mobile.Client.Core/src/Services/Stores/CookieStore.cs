/*
 * Persists the authentication cookie as JSON in platform preferences under a fixed key. It exposes
 * the synchronous preference calls through the asynchronous cookie-store interface by returning
 * completed tasks, and it never uses the cancellation tokens.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Services.Stores
{
    public class CookieStore : ICookieStore
    {
        private const string CookieKey = "mobilepostcard_auth_cookie_key";

        private static readonly PostCookie CookieDefault = new PostCookie();

        public CookieStore()
        {
        }

        public Task ClearAsync(CancellationToken cancellationToken = default)
        {
            Preferences.Remove(CookieKey);
            return Task.CompletedTask;
        }

        public Task<PostCookie> RetrieveAsync(CancellationToken cancellationToken = default)
        {
            // When no cookie is saved, the JSON of a fresh PostCookie is deserialized, so callers
            // get a default cookie instead of a lookup failure.
            return Task.FromResult(Preferences.Get (CookieKey, CookieDefault.ToJson()).ToObject<PostCookie>());
        }

        public Task SaveAsync(PostCookie cookie, CancellationToken cancellationToken = default)
        {
            Preferences.Set(CookieKey, cookie.ToJson());
            return Task.CompletedTask;
        }
    }
}
