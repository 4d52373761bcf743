/*
 * Tracks a named event with optional string parameters, null by default.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics.AppsFlyer.Interfaces
{
    public interface IAppsFlyerService
    {
        void TrackEvent(string name, IDictionary<string, string> parameters = null);
    }
}
