/*
 * Declares screen measurement through measure and named event logging with optional string
 * parameters.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Analytics.Google.Interfaces
{
    public interface IFirebaseAnalyticsEventService
    {
        void measure(string screenName, string screenNameClass);
        void LogEvent(string name, IDictionary<string, string> parameters = null);
    }
}
