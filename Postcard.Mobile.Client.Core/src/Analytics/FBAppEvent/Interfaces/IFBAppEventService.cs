/*
 * Declares a sink that logs a named event with optional string parameters.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.Analytics.FBAppEvent.Interfaces
{
    public interface IFBAppEventService
    {
        public void LogEvent(string name, IDictionary<string, string> parameters = null);
    }
}
