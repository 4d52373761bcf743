/*
 * Declares read-write app settings: tutorial and import flags, and version strings for cities,
 * countries and a credit popup. It also holds sticker and overlay versions with their update
 * dates, a last hit date and a video alert display counter.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces
{
    public interface IClientAppSettings
    {
        public bool HasReadTutorial { get; set; }
        public bool HasCountriesImported { get; set; }
        public bool HasCitiesImported { get; set; }
        public string UpdatedCitiesVersion { get; set; }
        public string UpdatedCountriesVersion { get; set; }
        public string VersionPopupCreditShow { get; set; }
        /// <summary>
        /// Nullable, so no stickers version may be stored yet; LastStickersVersionUpdateDate goes
        /// with it.
        /// </summary>
        public StickersVersion? StickersVersion { get; set; }
        public DateTime LastStickersVersionUpdateDate { get; set; }
        public OverlaysVersion? OverlaysVersion { get; set; }
        public DateTime LastOverlaysVersionUpdateDate { get; set; }
        public DateTime LastHitDate { get; set; }
        public int NumberOfProposeToAddVideoAlertShow { get; set; }
    }
}
