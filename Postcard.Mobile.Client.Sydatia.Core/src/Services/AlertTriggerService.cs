/*
 * Decides whether to show the alert that proposes adding a video, using a call counter persisted
 * in the client app settings. Each call reads the counter, looks up a fixed show/skip pattern, and
 * increments the counter.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AlertTriggerService : IAlertTriggerService
    {
        private IClientAppSettings ClientAppSettings { get; }
        public AlertTriggerService(IClientAppSettings clientAppSettings)
        {
            ClientAppSettings = clientAppSettings;
        }

        public bool ShouldShowAlertProposingToAddVideo()
        {
            int i = ClientAppSettings.NumberOfProposeToAddVideoAlertShow;
            List<bool> shows = new List<bool>
            {
                true, true, true, true, true, false, false, false, true, true, true
            };
            // Past the end of the pattern the counter is reset to 5, so the last six entries
            // repeat forever: skip, skip, skip, show, show, show. For example, counter 11 becomes
            // 5, returns false, and leaves 6 stored.
            if (i >= shows.Count)
            {
                ClientAppSettings.NumberOfProposeToAddVideoAlertShow = 5;
                i = ClientAppSettings.NumberOfProposeToAddVideoAlertShow;
            }
            bool show = shows[i];
            ClientAppSettings.NumberOfProposeToAddVideoAlertShow += 1;
            return show;
        }
    }
}
