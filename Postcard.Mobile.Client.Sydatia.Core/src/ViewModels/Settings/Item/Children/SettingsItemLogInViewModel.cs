/*
 * Settings row whose title comes from the localized LoggIn string and whose type is LogIn.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemLogInViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.LoggIn;

		public override SettingsItemType Type => SettingsItemType.LogIn;
	}
}
