/*
 * Single read-write property holding the cached UserInfos.
 */
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Settings.Interfaces
{
    public interface IUserInfosSettings
    {
        UserInfos CachedUserInfos { get; set; }
    }
}
