/*
 * Stores two app flags in MAUI Preferences: whether recipients have been migrated and when
 * contacts were last synchronized.
 */
using Microsoft.Maui.Storage;
using Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;
using System;
using System.Globalization;

namespace Postcard.Mobile.Client.Sydatia.Core.Preference;

public class SydatiaAppPreferences : ISydatiaAppPreferences
{
    private const string IsMigratedKey = "is_recipients_migrated_key";
    private const string LastContactSyncKey = "last_contact_sync_key";

    public bool IsMigrated
    {
        get => Preferences.Get(IsMigratedKey, false);
        set => Preferences.Set(IsMigratedKey, value);
    }

    public DateTimeOffset LastContactSync
    {
        get
        {
            // Dates are kept as round-trip "o" strings. An unset key returns MinValue in that
            // format, which ParseExact turns back into DateTimeOffset.MinValue.
            var value = Preferences.Get(LastContactSyncKey, DateTimeOffset.MinValue.ToString("o"));
            if (value == null)
            {
                return DateTimeOffset.MinValue;
            }
            
            return DateTimeOffset.ParseExact(value, "o", CultureInfo.InvariantCulture);
        }
        set => Preferences.Set(LastContactSyncKey, value.ToString("o"));
    }
}
