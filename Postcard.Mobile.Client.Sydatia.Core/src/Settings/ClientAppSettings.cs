/*
 * Keeps client app flags, a counter, version markers and update dates in the platform Preferences
 * key-value store, one key per property. Each access reads or writes the store directly, with
 * nothing cached in memory. Unset booleans read as false, the counter as zero and strings as null.
 * The overlay and sticker version objects are stored as JSON text and deserialized on each read.
 * The date properties fall back to the current UTC time when nothing has been stored.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using System;
using Microsoft.Maui.Storage;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings
{
    /// <inheritdoc />
    public class ClientAppSettings : IClientAppSettings
    {
        /// <summary>
        /// These strings are the stored keys, so renaming one makes earlier saved values
        /// unreachable and its property reads its default again.
        /// </summary>
        private const string HasCountriesImportedKey = "has_countries_imported_key";
        private static readonly bool HasCountriesImportedDefault = false;
        private const string HasReadTutorialKey = "has_read_tutorial_key";
        private static readonly bool HasReadTutorialDefault = false;
        private const string HasCitiesImportedKey = "has_cities_imported_key";
        private static readonly bool HasCitiesImportedDefault = false;
        private const string VersionPopupCreditShowKey = "version_popup_credit_show_key";
        private const string UpdatedCitiesVersionKey = "update_cities_version_key";
        private const string UpdatedCountriesVersionKey = "update_countries_version_key";
        private const string OverlaysVersionKey = "overlays_version_key";
        private const string LastOverlaysVersionUpdateDateKey = "last_overlays_version_update_date";
        private const string StickersVersionKey = "stickers_version_key";
        private const string LastStickersVersionUpdateDateKey = "last_stickers_version_update_date";
        private const string LastHitUpdateDateKey = "last_hit_update_date";
        private const string NumberOfProposeToAddVideoAlertShowKey = "number_of_propose_to_add_video_alert_show_key";
        private static readonly int NumberOfProposeToAddVideoAlertShowDefault = 0;

        public string VersionPopupCreditShow
        {
            // Null until a value has been stored.
            get => Preferences.Default.Get(VersionPopupCreditShowKey, default(string));
            set => Preferences.Default.Set(VersionPopupCreditShowKey, value);
        }

        /// <inheritdoc />
        public bool HasReadTutorial
        {
            get => Preferences.Default.Get(HasReadTutorialKey, HasReadTutorialDefault);
            set => Preferences.Default.Set(HasReadTutorialKey, value);
        }

        public bool HasCountriesImported
        {
            get => Preferences.Default.Get(HasCountriesImportedKey, HasCountriesImportedDefault);
            set => Preferences.Default.Set(HasCountriesImportedKey, value);
        }

        public bool HasCitiesImported
        {
            get => Preferences.Default.Get(HasCitiesImportedKey, HasCitiesImportedDefault);
            set => Preferences.Default.Set(HasCitiesImportedKey, value);
        }

        public OverlaysVersion OverlaysVersion
        {
            // A missing key gives null without deserializing. The value is kept as text, so
            // changes to the returned object are saved only by assigning it back through the
            // setter.
            get => Preferences.Default.Get(OverlaysVersionKey, default(string))?.ToObject<OverlaysVersion>();
            set => Preferences.Default.Set(OverlaysVersionKey, value.ToJson());
        }

        public StickersVersion StickersVersion
        {
            // Same JSON round trip as the overlays version: null when unset, and saved only when
            // assigned.
            get => Preferences.Default.Get(StickersVersionKey, default(string))?.ToObject<StickersVersion>();
            set => Preferences.Default.Set(StickersVersionKey, value.ToJson());
        }

        public DateTime LastStickersVersionUpdateDate
        {
            // The UTC-now fallback is evaluated on each read, so an unset date always looks
            // current and the time elapsed since it is about zero.
            get => Preferences.Default.Get(LastStickersVersionUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Default.Set(LastStickersVersionUpdateDateKey, value);
        }

        public DateTime LastOverlaysVersionUpdateDate
        {
            get => Preferences.Default.Get(LastOverlaysVersionUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Default.Set(LastOverlaysVersionUpdateDateKey, value);
        }

        public DateTime LastHitDate
        {
            // Also falls back to the current UTC time while unset.
            get => Preferences.Default.Get(LastHitUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Default.Set(LastHitUpdateDateKey, value);
        }
        public string UpdatedCitiesVersion
        {
            // Null until a cities version has been stored.
            get => Preferences.Default.Get(UpdatedCitiesVersionKey, default(string));
            set => Preferences.Default.Set(UpdatedCitiesVersionKey, value);
        }

        public string UpdatedCountriesVersion
        {
            // Null until a countries version has been stored.
            get => Preferences.Default.Get(UpdatedCountriesVersionKey, default(string));
            set => Preferences.Default.Set(UpdatedCountriesVersionKey, value);
        }

        public int NumberOfProposeToAddVideoAlertShow
        {
            // Starts at zero; raising it means reading the value and then setting the new one.
            get => Preferences.Default.Get(NumberOfProposeToAddVideoAlertShowKey, NumberOfProposeToAddVideoAlertShowDefault);
            set => Preferences.Default.Set(NumberOfProposeToAddVideoAlertShowKey, value);
        }
    }
}
