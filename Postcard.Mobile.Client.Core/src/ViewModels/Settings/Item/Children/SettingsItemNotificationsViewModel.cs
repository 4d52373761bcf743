/*
 * Settings row of type Notification, titled from the localized Notification text, with the base's
 * null description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemNotificationsViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Notification;
        public override SettingsItemType Type => SettingsItemType.Notification;
    }
}
