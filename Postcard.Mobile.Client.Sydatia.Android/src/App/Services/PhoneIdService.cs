/*
 * Provides a phone id kept in AndroidSettings, creating and saving a new hyphenated GUID when none
 * is stored, and logs the id on each call.
 */
using System;
using Android.Util;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class PhoneIdService
    {
        public PhoneIdService(AndroidSettings androidSettings)
        {
            AndroidSettings = androidSettings;
        }

        protected AndroidSettings AndroidSettings { get; }

        public string GetOrCreatePhoneId()
        {
            var phoneId = AndroidSettings.PhoneId;
            // Only null triggers generation, so an empty stored string is returned unchanged.
            if (phoneId == null)
            {
                phoneId = Guid.NewGuid().ToString("D");
                AndroidSettings.PhoneId = phoneId;
                Log.Info(
                    tag: nameof(PhoneIdService),
                    "Creating a new PhoneId");
            }

            Log.Info(
                tag: nameof(PhoneIdService),
                $"PhoneId = {phoneId}");
            return phoneId;
        }
    }
}
