/*
 * Keeps login credentials as JSON in secure storage and can still read credentials left in plain
 * preferences under the same key. Saving moves them into secure storage and removes the preference
 * copy, and clearing removes both.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Core.Services.Stores
{
    public class CredentialsStore : ICredentialsStore
    {
        private const string CredentialsKey = "mobilepostcard_credentials_key";

        private static readonly Credentials CredentialsDefault = new Credentials { Username = string.Empty };

        public CredentialsStore()
        {
        }

        public async Task<Credentials> RetrieveAsync(CancellationToken cancellationToken = default)
        {
            var json = await SecureStorage.Default.GetAsync(CredentialsKey);
            // Secure storage wins. If it holds nothing, the preference value is read, and if that
            // is also missing, the default with an empty username is used.
            return (json ?? Preferences.Get(CredentialsKey, CredentialsDefault.ToJson())).ToObject<Credentials>();
        }

        public async Task SaveAsync(Credentials credentials, CancellationToken cancellationToken = default)
        {
            await SecureStorage.Default.SetAsync(CredentialsKey, credentials.ToJson());
            // Runs only after the secure write completes, so a failed write leaves the old
            // preference copy in place.
            Preferences.Remove(CredentialsKey);
        }

        public Task ClearAsync(CancellationToken cancellationToken = default)
        {
            Preferences.Remove(CredentialsKey);
            SecureStorage.Default.Remove(CredentialsKey);
            return Task.CompletedTask;
        }
    }
}
