/*
 * Readable and writable AppsFlyer settings: dev key, app id, debug flag and currency code.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Analytics.AppsFlyer.Interfaces
{
    public interface IAppsFlyerConfiguration
    {
        string DevKey { get; set; }
        string AppId { get; set; }
        bool IsDebug { get; set; }
        string CurrencyCode { get; set; }
    }
}
