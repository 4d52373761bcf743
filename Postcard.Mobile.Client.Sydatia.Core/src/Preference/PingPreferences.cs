/*
 * Keeps the user's profile fields in plain MAUI Preferences and the authentication session,
 * serialized as JSON, in SecureStorage. The session accessors block on the async secure-storage
 * calls so that callers get a synchronous property.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Client.Sydatia.Core.Authentication.Models;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using Postcard.Mobile.Tools.Extensions;

namespace Postcard.Mobile.Client.Sydatia.Core.Preference;

public class PingPreferences : IPingPreferences
{
    private const string AuthenticationSessionKey = "authentication_session_key";
    private const string PingIdKey = "ping_id_key";
    private const string PingEmailKey = "ping_email_key";
    private const string PingFirstNameKey = "ping_first_name_key";
    private const string PingLastNameKey = "ping_last_name_key";
    
    public string? Identifier
    {
        // An unset identifier reads as null, while the name and email properties fall back to an
        // empty string.
        get => Preferences.Get(PingIdKey, null);
        set => Preferences.Set(PingIdKey, value);
    }

    public string? FirstName
    {
        get => Preferences.Get(PingFirstNameKey, string.Empty);
        set => Preferences.Set(PingFirstNameKey, value);
    }

    public string? LastName 
    {
        get => Preferences.Get(PingLastNameKey, string.Empty);
        set => Preferences.Set(PingLastNameKey, value);
    }

    public string? Email
    {
        get => Preferences.Get(PingEmailKey, string.Empty);
        set => Preferences.Set(PingEmailKey, value);
    }
    
    public AuthenticationSession? AuthenticationSession
    {
        get
        {
            var authenticationSession = SecureStorage.Default.GetAsync(AuthenticationSessionKey).GetAwaiter().GetResult();
            // A session left in Preferences under the same key is moved on first read: it is
            // taken, deleted from Preferences, and written to secure storage when not null.
            if (authenticationSession == null && Preferences.ContainsKey(AuthenticationSessionKey))
            {
                authenticationSession = Preferences.Get(AuthenticationSessionKey, null);
                Preferences.Remove(AuthenticationSessionKey);
                if (authenticationSession != null)
                {
                    SecureStorage.Default.SetAsync(AuthenticationSessionKey, authenticationSession).GetAwaiter().GetResult();
                }
            }

            // A missing value yields a null session without attempting deserialization.
            return authenticationSession == null ? null : authenticationSession.ToObject<AuthenticationSession>();
        }
        set
        {
            var json = value.ToJson();
            // Dropping the plain copy on every write keeps the read-side migration from restoring
            // an older value after the session is cleared.
            Preferences.Remove(AuthenticationSessionKey);
            if (json == null)
            {
                SecureStorage.Default.Remove(AuthenticationSessionKey);
                return;
            }

            SecureStorage.Default.SetAsync(AuthenticationSessionKey, json).GetAwaiter().GetResult();
        }
    }
}
