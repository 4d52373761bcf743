/*
 * Declares one read-write cached UserInfos that is nullable, so it can be empty.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Settings.Interfaces
{
    public interface IUserInfosSettings
    {
        public UserInfos? CachedUserInfos { get; set; }
    }
}
