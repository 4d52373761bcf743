/*
 * Settings row of type HelpDesk: the title is the localized Helpdesk text and the description is
 * the localized HelpdeskPhoneNumber string.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemHelpDeskViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Helpdesk;
        public override SettingsItemType Type => SettingsItemType.HelpDesk;
        public override string Description => LocalizedModel.HelpdeskPhoneNumber;
    }
}
