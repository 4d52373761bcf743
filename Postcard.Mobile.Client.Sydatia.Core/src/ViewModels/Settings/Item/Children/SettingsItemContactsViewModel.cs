/*
 * Settings row whose title comes from L.settings_contacts and whose type is Contact.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item.Children
{
	public class SettingsItemContactsViewModel : SettingsItemViewModel
	{
		public override string Title => L.settings_contacts;

		public override SettingsItemType Type => SettingsItemType.Contact;
	}
}
