/*
 * Settings row of type LogIn, titled from the localized LoggIn text, with the base's null
 * description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using ReactiveUI;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemLogInViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.LoggIn;
        public override SettingsItemType Type => SettingsItemType.LogIn;
    }
}
