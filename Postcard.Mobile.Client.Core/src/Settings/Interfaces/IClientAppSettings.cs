/*
 * Client settings read and written as properties: import flags, nullable version strings, and
 * sticker and overlay versions each paired with a last-update DateTime. They also hold the last
 * hit date and a count of video-proposal alerts shown.
 */
using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.Settings.Interfaces
{
    /// <summary>
    ///     Interface for client application settings.
    /// </summary>
    public interface IClientAppSettings
    {
        bool HasReadTutorial { get; set; }
        bool HasCountriesImported { get; set; }
        bool HasCitiesImported { get; set; }
        string? UpdatedCitiesVersion { get; set; }
        string? UpdatedCountriesVersion { get; set; }
        string? VersionPopupCreditShow { get; set; }
        StickersVersion StickersVersion { get; set; }
        DateTime LastStickersVersionUpdateDate { get; set; }
        OverlaysVersion OverlaysVersion { get; set; }
        DateTime LastOverlaysVersionUpdateDate { get; set; }
        DateTime LastHitDate { get; set; }
        int NumberOfProposeToAddVideoAlertShow { get; set; }
    }
}
