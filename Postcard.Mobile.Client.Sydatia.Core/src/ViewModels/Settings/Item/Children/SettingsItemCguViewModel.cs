/*
 * Settings row whose title is the localized Cgu text and whose type is Cgu.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemCguViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Cgu;

		public override SettingsItemType Type => SettingsItemType.Cgu;
	}
}
