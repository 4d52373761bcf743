using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics
{
    /// <summary>
    /// Represents an analytics, to exchange information.
    /// </summary>
    public interface IMPAnalytics
    {
        /// <summary>
        /// Logs an event.
        /// </summary>
        /// <param name="name">the name of the event</param>
        /// <param name="parameters">an optional dictionnary of parameters</param>
        void LogEvent(string name, IDictionary<string, string> parameters = null);
    }
}
