/*
 * Sends user info to the push-notification tag service and to the crash-reporting custom
 * properties, but only when the app runs on a physical device.
 */
using Microsoft.Maui.Devices;

using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public class UserPropertiesSenderService : IUserPropertiesSenderService
{
    IOneSignalTagsSenderService OneSignalTagsSenderService { get; }
    ICrashlyticsUserPropertiesSenderService CrashlyticsUserPropertiesSenderService { get; }

    public UserPropertiesSenderService(IOneSignalTagsSenderService oneSignalTagsSenderService,
        ICrashlyticsUserPropertiesSenderService userPropertiesSenderSenderService)
    {
        OneSignalTagsSenderService = oneSignalTagsSenderService;
        CrashlyticsUserPropertiesSenderService = userPropertiesSenderSenderService;
    }

    public void Send(UserInfos userInfos)
    {
        // On emulators and simulators the method returns before either sender is called, so
        // neither service receives any data.
        if (DeviceInfo.DeviceType != DeviceType.Physical)
            return;

        OneSignalTagsSenderService.SendTags(userInfos);

        CrashlyticsUserPropertiesSenderService.SetCustomProperties(userInfos);
    }
}
