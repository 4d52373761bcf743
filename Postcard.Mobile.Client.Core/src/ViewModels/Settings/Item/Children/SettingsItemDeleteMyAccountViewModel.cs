/*
 * Settings row of type DeleteMyAccount, titled from the localized DeleteMyAccount text, with the
 * base's null description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemDeleteMyAccountViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.DeleteMyAccount;
        public override SettingsItemType Type => SettingsItemType.DeleteMyAccount;
    }
}
