/*
 * Settings row that shows the app version: its title is the build string read from the device info
 * service. That service is resolved through the service locator.
 */
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Api.Client.Http.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemAppVersionViewModel : SettingsItemViewModel
	{
		public override string Title => DeviceInfoProvider.AppVersionBuild;

		public override SettingsItemType Type => SettingsItemType.AppVersion;

        /// <summary>
        /// The service is looked up again each time Title is read.
        /// </summary>
        private IDeviceInfoProvider DeviceInfoProvider => ServiceLocator.Current.GetService<IDeviceInfoProvider>();
    }
}
