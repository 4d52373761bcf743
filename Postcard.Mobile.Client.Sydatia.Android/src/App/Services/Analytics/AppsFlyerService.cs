/*
 * Sends named events to the shared AppsFlyer SDK instance, wrapping each string parameter value as
 * a Java object so the dictionary can be passed into the Java call.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Com.Appsflyer;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.AppsFlyer.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services.Analytics;

public class AppsFlyerService : IAppsFlyerService
{
    private readonly Context _context;
    private readonly AppsFlyerLib _tracker;

    public AppsFlyerService(Context context)
    {
        _context = context;
        _tracker = AppsFlyerLib.Instance;
    }

    public void TrackEvent(string events, IDictionary<string, string> parameters = null)
    {
        // A null map sends the event with no parameters.
        parameters ??= new Dictionary<string, string>();
        _tracker.LogEvent(_context, events,
            parameters.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.ToJavaObject()));
    }
}
