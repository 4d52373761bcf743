/*
 * Keeps one cached UserInfos object in Preferences as JSON under a single key. It reads as null
 * when absent and is deserialized from the stored text on each read.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces;
using Postcard.Mobile.Tools.Extensions;
using Microsoft.Maui.Storage;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings
{
    /// <inheritdoc cref="IUserInfosSettings"/>
    public class UserInfosSettings : IUserInfosSettings
    {

        private const string CachedUserInfosKey = "cached_user_infos_key";

        /// <inheritdoc />
        public UserInfos CachedUserInfos
        {
            get => Preferences.Default.Get(CachedUserInfosKey, default(string))?.ToObject<UserInfos>();
            // The whole object is serialized again on each assignment; nothing is saved unless the
            // property is set.
            set => Preferences.Default.Set(CachedUserInfosKey, value.ToJson());
        }
    }
}
