/*
 * Settings row whose title comes from the localized Disconnect string and whose type is
 * Disconnect.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemDisconnectViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Disconnect;

		public override SettingsItemType Type => SettingsItemType.Disconnect;
	}
}
