/*
 * Plain AppsFlyer settings holder for dev key, app id, debug flag and currency code, each a
 * property over a field with no validation; unset strings stay null and IsDebug stays false.
 */
using Postcard.Mobile.Client.Sydatia.Core.Analytics.AppsFlyer.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics.AppsFlyer
{
    public class AppsFlyerConfiguration : IAppsFlyerConfiguration
    {
        string _devKey;
        string _appId;
        bool _isDebug;
        string _currencyCode;

        public string DevKey { get => _devKey; set => _devKey = value; }
        public string AppId { get => _appId; set => _appId = value; }
        public bool IsDebug { get => _isDebug; set => _isDebug = value; }
        public string CurrencyCode { get => _currencyCode; set => _currencyCode = value; }
    }
}
