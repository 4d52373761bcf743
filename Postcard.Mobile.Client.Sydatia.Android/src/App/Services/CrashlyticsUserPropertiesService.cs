/*
 * Tags Crashlytics reports with the user's id, formatted with the "D" specifier. A null UserInfos
 * leaves the user id unchanged.
 */
using Firebase.Crashlytics;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Services
{
    public class CrashlyticsUserPropertiesService : ICrashlyticsUserPropertiesSenderService
    {
        public void SetCustomProperties(UserInfos userInfos)
        {
            if (userInfos == null)
            {
                return;
            }

            FirebaseCrashlytics.Instance.SetUserId(userInfos.Id.ToString("D"));
        }
    }
}
