using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics.FBAppEvent.Interfaces
{
    /// <summary>
    ///  Represents an analytics, to exchange information with Facebook.
    /// </summary>
    public interface IFBAppEventService
    {
        /// <summary>
        /// Logs a Facebook event.
        /// </summary>
        /// <param name="name">the name of the event</param>
        /// <param name="parameters">an optional dictionnary of parameters</param>
        void LogEvent(string name, IDictionary<string, string> parameters = null);
    }
}
