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

        public Task<Credentials> RetrieveAsync(CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Preferences.Get(CredentialsKey, CredentialsDefault.ToJson()).ToObject<Credentials>());
        }

        public Task SaveAsync(Credentials credentials, CancellationToken cancellationToken = default)
        {
            Preferences.Set(CredentialsKey, credentials.ToJson());
            return Task.CompletedTask;
        }

        public Task ClearAsync(CancellationToken cancellationToken = default)
        {
            Preferences.Remove(CredentialsKey);
            return Task.CompletedTask;
        }
    }
}
