/*
 * Settings row whose title comes from the localized Tutorial string and whose type is Tutorial.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemTutorialViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Tutorial;

		public override SettingsItemType Type => SettingsItemType.Tutorial;
	}
}
