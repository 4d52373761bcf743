/*
 * Sends screen views and custom events to Firebase Analytics. Measure logs the ScreenView event
 * with the screen name and class. LogEvent copies a parameter dictionary into a Bundle through
 * PutValueInBundle, then logs it under the given name. The FirebaseAnalytics instance is fetched
 * from the stored Context on every access.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.Google.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services.Analytics
{
    public class FirebaseAnalyticsEventService : IFirebaseAnalyticsEventService
    {
        public FirebaseAnalyticsEventService([NotNull] Context context)
        {
            ArgumentNullException.ThrowIfNull(context);
            Context = context;
        }

        private Context Context { get; }

        private FirebaseAnalytics FirebaseAnalytics => FirebaseAnalytics.GetInstance(Context);

        public void Measure(string screenName, string screenNameClass)
        {
            var bundle = new Bundle();
            bundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
            bundle.PutString(FirebaseAnalytics.Param.ScreenClass, screenNameClass);
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ScreenView, bundle);
        }

        public void LogEvent(string name, IDictionary<string, object>? parameters = null)
        {
            var bundle = new Bundle();
            // A null dictionary logs the event with an empty bundle.
            if (parameters is not null)
            {
                foreach (var (key, value) in parameters)
                {
                    PutValueInBundle(bundle, key, value);
                }
            }

            FirebaseAnalytics.LogEvent(name, bundle);
        }

        private void PutValueInBundle(Bundle bundle, string key, object value)
        {
            // Only string, int and bool values are copied. Null and values of any other type, such
            // as a double, are skipped without error.
            switch (value)
            {
                case string stringValue:
                    bundle.PutString(key, stringValue);
                    return;
                case int intValue:
                    bundle.PutInt(key, intValue);
                    return;
                case bool boolValue:
                    bundle.PutBoolean(key, boolValue);
                    return;
            }
        }
    }
}
