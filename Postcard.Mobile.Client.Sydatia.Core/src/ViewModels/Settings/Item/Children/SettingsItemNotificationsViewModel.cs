/*
 * Settings row whose title is the localized Notification text and whose type is the Notification
 * enum value.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemNotificationsViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Notification;

		public override SettingsItemType Type => SettingsItemType.Notification;
	}
}
