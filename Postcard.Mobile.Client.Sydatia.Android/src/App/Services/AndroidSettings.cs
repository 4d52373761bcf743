/*
 * Keeps the phone id in MAUI Preferences under one fixed key; reading it before any value is set
 * returns null.
 */
using Microsoft.Maui.Storage;
using Preferences = Microsoft.Maui.Storage.Preferences;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class AndroidSettings
    {
        const string PhoneIdKey = "phone_id";

        public string PhoneId
        {
            get => Preferences.Get(PhoneIdKey, null);
            set => Preferences.Set(PhoneIdKey, value);
        }
    }
}
