/*
 * Android implementation of IFBAppEventService that keeps the Context given at construction in a
 * private property.
 */
using System.Collections.Generic;
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.FBAppEvent.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services.Analytics
{
    public class FBAppEventService : IFBAppEventService
    {
        public FBAppEventService(Context context)
        {
            Context = context;
        }

        private Context Context { get; }

        public void LogEvent(string name, IDictionary<string, string>? parameters = null)
        {
        }
    }
}
