/*
 * Settings row whose title is the localized Faq text and whose type is Faq.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemFaqViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Faq;

		public override SettingsItemType Type => SettingsItemType.Faq;
	}
}
