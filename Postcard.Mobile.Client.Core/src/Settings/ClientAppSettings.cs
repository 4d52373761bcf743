/*
 * Persists app-wide flags, counters, version markers and timestamps in MAUI Preferences, one
 * property per key. Each getter reads its key and falls back to a default when nothing is stored,
 * and each setter writes straight through, so no values are held in memory between calls. Two
 * properties keep whole objects by turning them into JSON strings. Any class holding an instance
 * sees the same stored values as every other instance.
 */
using Postcard.Mobile.Client.Core.Models.Resources;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using Microsoft.Maui.Storage;
using System;

namespace Postcard.Mobile.Client.Core.Settings
{
    public class ClientAppSettings : IClientAppSettings
    {
        /// <summary>
        /// These key strings identify values already saved on the device, so renaming one makes its
        /// property fall back to its default, as if nothing had been saved.
        /// </summary>
        private const string HasCountriesImportedKey = "has_countries_imported_key";
        private const string HasReadTutorialKey = "has_read_tutorial_key";
        private const string HasCitiesImportedKey = "has_cities_imported_key";
        private const string VersionPopupCreditShowKey = "version_popup_credit_show_key";
        private const string UpdatedCitiesVersionKey = "update_cities_version_key";
        private const string UpdatedCountriesVersionKey = "update_countries_version_key";
        private const string OverlaysVersionKey = "overlays_version_key";
        private const string LastOverlaysVersionUpdateDateKey = "last_overlays_version_update_date";
        private const string StickersVersionKey = "stickers_version_key";
        private const string LastStickersVersionUpdateDateKey = "last_stickers_version_update_date";
        private const string LastHitUpdateDateKey = "last_hit_update_date";
        private const string NumberOfProposeToAddVideoAlertShowKey = "number_of_propose_to_add_video_alert_show_key";

        /// <summary>
        /// Fallbacks for keys that have never been written: the counter starts at 0 and every flag
        /// starts as false.
        /// </summary>
        private static readonly int NumberOfProposeToAddVideoAlertShowDefault = 0;
        private static readonly bool HasReadTutorialDefault = false;
        private static readonly bool HasCountriesImportedDefault = false;
        private static readonly bool HasCitiesImportedDefault = false;

        /// <summary>
        /// Null until a value is first set, because the fallback passed to Preferences.Get is null.
        /// </summary>
        public string VersionPopupCreditShow
        {
            get => Preferences.Get(VersionPopupCreditShowKey, null);
            set => Preferences.Set(VersionPopupCreditShowKey, value);
        }

        public bool HasReadTutorial
        {
            get => Preferences.Get(HasReadTutorialKey, HasReadTutorialDefault);
            set => Preferences.Set(HasReadTutorialKey, value);
        }

        public bool HasCountriesImported
        {
            get => Preferences.Get(HasCountriesImportedKey, HasCountriesImportedDefault);
            set => Preferences.Set(HasCountriesImportedKey, value);
        }

        public bool HasCitiesImported
        {
            get => Preferences.Get(HasCitiesImportedKey, HasCitiesImportedDefault);
            set => Preferences.Set(HasCitiesImportedKey, value);
        }

        /// <summary>
        /// Kept as a JSON string; the getter returns null when no string is stored and otherwise
        /// rebuilds the object through ToObject.
        /// </summary>
        public OverlaysVersion OverlaysVersion
        {
            get
            {
                var jsonResult = Preferences.Get(OverlaysVersionKey, null);

                return jsonResult is null ? null : jsonResult.ToObject<OverlaysVersion>();
            }
            set => Preferences.Set(OverlaysVersionKey, value.ToJson());
        }

        /// <summary>
        /// Uses the same JSON round trip as OverlaysVersion, under its own key.
        /// </summary>
        public StickersVersion StickersVersion
        {
            get
            {
                var jsonResult = Preferences.Get(StickersVersionKey, null);

                return jsonResult is null ? null : jsonResult.ToObject<StickersVersion>();
            }
            set => Preferences.Set(StickersVersionKey, value.ToJson());
        }

        /// <summary>
        /// With no stored value the getter returns DateTime.UtcNow at the moment of the read. An
        /// unset date therefore looks like "now" and changes on every read until a value is
        /// written.
        /// </summary>
        public DateTime LastStickersVersionUpdateDate
        {
            get => Preferences.Get(LastStickersVersionUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Set(LastStickersVersionUpdateDateKey, value);
        }

        /// <summary>
        /// Falls back to the current UTC time when unset, like LastStickersVersionUpdateDate.
        /// </summary>
        public DateTime LastOverlaysVersionUpdateDate
        {
            get => Preferences.Get(LastOverlaysVersionUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Set(LastOverlaysVersionUpdateDateKey, value);
        }

        /// <summary>
        /// Stored under LastHitUpdateDateKey and falls back to the current UTC time when unset.
        /// </summary>
        public DateTime LastHitDate
        {
            get => Preferences.Get(LastHitUpdateDateKey, DateTime.UtcNow);
            set => Preferences.Set(LastHitUpdateDateKey, value);
        }

        /// <summary>
        /// Null until set; the cities and countries version strings have separate keys and are
        /// independent.
        /// </summary>
        public string UpdatedCitiesVersion
        {
            get => Preferences.Get(UpdatedCitiesVersionKey, null);
            set => Preferences.Set(UpdatedCitiesVersionKey, value);
        }

        public string UpdatedCountriesVersion
        {
            get => Preferences.Get(UpdatedCountriesVersionKey, null);
            set => Preferences.Set(UpdatedCountriesVersionKey, value);
        }

        /// <summary>
        /// Reads 0 until written; changing it means reading it, adjusting it and setting it back,
        /// with no locking here.
        /// </summary>
        public int NumberOfProposeToAddVideoAlertShow
        {
            get => Preferences.Get(NumberOfProposeToAddVideoAlertShowKey, NumberOfProposeToAddVideoAlertShowDefault);
            set => Preferences.Set(NumberOfProposeToAddVideoAlertShowKey, value);
        }
    }
}
