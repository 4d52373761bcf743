/*
 * Settings row whose title comes from the localized MyAccount string and whose type is MyAccount.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemMyAccountViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.MyAccount;

		public override SettingsItemType Type => SettingsItemType.MyAccount;
	}
}
