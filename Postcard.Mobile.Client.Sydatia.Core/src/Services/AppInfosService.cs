/*
 * Exposes fixed store app identifiers and a user info version number of 3.
 */
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services
{
    public class AppInfosService : IAppInfosService
    {
        public string AppleStoreAppId => "YOUR_APPLE_STORE_APP_ID";

        public string GooglePlayAppId => string.Empty;

        public int UserInfoVersion => 3;

        public AppInfosService()
        {

        }
    }
}
