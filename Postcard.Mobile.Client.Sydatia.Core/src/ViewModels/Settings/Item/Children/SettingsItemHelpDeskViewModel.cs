/*
 * Settings row for the help desk. Unlike most rows it also overrides Description, here with the
 * localized help desk phone number.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemHelpDeskViewModel : SettingsItemViewModel
	{
		public override string Title => LocalizedModel.Helpdesk;

		public override string Description => LocalizedModel.HelpdeskPhoneNumber;

		public override SettingsItemType Type => SettingsItemType.HelpDesk;
	}
}
