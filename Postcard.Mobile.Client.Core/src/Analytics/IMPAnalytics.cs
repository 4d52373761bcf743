/*
 * Declares the app-level event logger; parameters are null when omitted.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Analytics
{
    public interface IMPAnalytics
    {
        void LogEvent(string name, IDictionary<string, string> parameters = null);
    }
}
