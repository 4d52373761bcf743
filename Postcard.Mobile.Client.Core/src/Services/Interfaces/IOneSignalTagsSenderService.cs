/*
 * Sends tags built from a UserInfos snapshot; it is synchronous and returns nothing.
 */
using Postcard.Mobile.Client.Core.Models;

namespace Postcard.Mobile.Client.Core.Services.Interfaces;

public interface IOneSignalTagsSenderService
{
    void SendTags(UserInfos userInfos);
}
