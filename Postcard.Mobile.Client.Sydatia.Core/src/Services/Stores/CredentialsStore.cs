/*
 * Saves login credentials as JSON in SecureStorage. On retrieval, any value left under the same
 * key in plain Preferences is migrated into secure storage and the plain entry is deleted.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Stores;

public class CredentialsStore : ICredentialsStore
{
    private const string CredentialsKey = "mobilepostcard_credentials_key";
    private static readonly Credentials CredentialsDefault;

    public async Task<Credentials> RetrieveAsync(CancellationToken cancellationToken = default)
    {
        var json = await SecureStorage.Default.GetAsync(CredentialsKey);
        if (json == null && Preferences.ContainsKey(CredentialsKey))
        {
            json = Preferences.Get(CredentialsKey, null);
            Preferences.Remove(CredentialsKey);
            if (json != null)
            {
                await SecureStorage.Default.SetAsync(CredentialsKey, json);
            }
        }

        // With no JSON in either store, the result is CredentialsDefault serialized and parsed
        // again.
        return (json ?? CredentialsDefault.ToJson()).ToObject<Credentials>();
    }

    public async Task SaveAsync(Credentials credentials, CancellationToken cancellationToken = default)
    {
        var json = credentials.ToJson();
        // The plain entry is removed on each save so a later retrieve cannot migrate an older
        // value over the new one.
        Preferences.Remove(CredentialsKey);
        if (json == null)
        {
            // When serialization gives null, the secure entry is deleted and nothing is written.
            SecureStorage.Default.Remove(CredentialsKey);
            return;
        }

        await SecureStorage.Default.SetAsync(CredentialsKey, json);
    }

    public Task ClearAsync(CancellationToken cancellationToken = default)
    {
        SecureStorage.Default.Remove(CredentialsKey);
        Preferences.Remove(CredentialsKey);
        return Task.CompletedTask;
    }
}
