/*
 * Reports .NET exceptions and log lines to Firebase Crashlytics. TrackError wraps the exception's
 * full ToString text in a Java.Lang.Error so Crashlytics can record it. Any metadata is set as
 * custom keys first, before the record call.
 */
using System;
using System.Collections.Generic;
using Firebase.Crashlytics;
using Postcard.Mobile.Client.Sydatia.Core.Services;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class CrashTrackerService : ICrashTrackerService
    {
        public void TrackError(System.Exception ex, Dictionary<string, string>? metaData = null)
        {
            var error = new Java.Lang.Error(ex.ToString()) { Source = ex.Source };

            if (metaData != null)
                foreach (var pair in metaData)
                    FirebaseCrashlytics.Instance.SetCustomKey(pair.Key, pair.Value);

            FirebaseCrashlytics.Instance.RecordException(error);
        }

        public void Log(string message)
        {
            FirebaseCrashlytics.Instance.Log(message);
        }
    }
}
