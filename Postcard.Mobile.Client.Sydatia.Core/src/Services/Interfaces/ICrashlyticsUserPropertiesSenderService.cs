/*
 * Declares one method that sets custom properties from a UserInfos.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface ICrashlyticsUserPropertiesSenderService
{
    void SetCustomProperties(UserInfos userInfos);
}
