using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics.Google.Interfaces
{
    /// <summary>
    /// Represents an analytics, to exchange information with Firebase.
    /// </summary>
    public interface IFirebaseAnalyticsEventService
    {
        /// <summary>
        /// Measures a screen view.
        /// </summary>
        /// <param name="screenName">the screen name displayed on the Firebase console</param>
        /// <param name="screenNameClass">classname editor targeting the current page displayed</param>
        void Measure(string screenName, string screenNameClass);

        /// <summary>
        /// Logs a Firebase event.
        /// </summary>
        /// <param name="name">the name of the event</param>
        /// <param name="parameters">an optional dictionnary of parameters</param>
        void LogEvent(string name, IDictionary<string, object> parameters = null);
    }
}
