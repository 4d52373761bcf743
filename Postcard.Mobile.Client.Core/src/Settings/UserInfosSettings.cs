/*
 * Caches the user's UserInfos across app runs as JSON in Preferences. The getter returns null
 * until something is stored and builds a new object on every read. EditAccountViewModel uses this
 * cache to skip the network fetch.
 */
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using Microsoft.Maui.Storage;

namespace Postcard.Mobile.Client.Core.Settings
{
    public class UserInfosSettings : IUserInfosSettings
    {
        private const string CachedUserInfosKey = "cached_user_infos_key";

        public UserInfos CachedUserInfos
        {
            get
            {
                var jsonResult = Preferences.Get(CachedUserInfosKey, null);

                return jsonResult is null ? null : jsonResult.ToObject<UserInfos>();
            }
            set => Preferences.Set(CachedUserInfosKey, value.ToJson());
        }
    }
}
