using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Core.Services
{
    public class UserPropertiesSenderService : IUserPropertiesSenderService
    {
        public UserPropertiesSenderService(IOneSignalTagsSenderService oneSignalTagsSenderService, ICrashlyticsUserPropertiesSenderService userPropertiesSenderSenderService)
        {
            OneSignalTagsSenderService = oneSignalTagsSenderService;
            CrashlyticsUserPropertiesSenderService = userPropertiesSenderSenderService;
        }

        IOneSignalTagsSenderService OneSignalTagsSenderService { get; }
        ICrashlyticsUserPropertiesSenderService CrashlyticsUserPropertiesSenderService { get; }

        public void Send(UserInfos userInfos)
        {
#if !DEBUG
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                OneSignalTagsSenderService.SendTags(userInfos);
                CrashlyticsUserPropertiesSenderService.SetCustomProperties(userInfos);
            }
#endif
        }
    }
}
