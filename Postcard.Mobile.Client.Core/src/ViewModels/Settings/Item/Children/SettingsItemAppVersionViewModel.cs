/*
 * Settings row showing the app version: the title comes from the inherited LocalizedModel and the
 * description from the device info provider's AppVersionBuild.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using ReactiveUI;
using Splat;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemAppVersionViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.AppVersion;
        public override SettingsItemType Type => SettingsItemType.AppVersion;
        public override string Description => DeviceInfoProvider.AppVersionBuild;
        
        /// <summary>
        /// Looked up through the service locator on every read, so each Description access repeats
        /// the lookup.
        /// </summary>
        private IDeviceInfoProvider DeviceInfoProvider =>
            Quaritro.Xamarin.CrossPlatform.ServiceLocator.Current.GetService<IDeviceInfoProvider>();
    }
}
