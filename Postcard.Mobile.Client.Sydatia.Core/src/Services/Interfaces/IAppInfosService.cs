/*
 * Declares store identifiers and builds App Store URLs from them through default interface
 * members.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

/// <summary>
/// Represent a service containing application links and infos
/// </summary>
public interface IAppInfosService
{
    string AppleStoreAppId { get; }
    string GooglePlayAppId { get; }

    int UserInfoVersion { get; }

    private string AppleStoreSheme => "itms-apps://itunes.apple.com/app";

    public string AppleStoreAppUrl => AppleStoreSheme + "/" + AppleStoreAppId;
    /// <summary>
    /// The review URL is the app URL with a write-review action appended as the query.
    /// </summary>
    public string AppleStoreAppReviewUrl => AppleStoreSheme + "/" + AppleStoreAppId + "?action=write-review";
}
