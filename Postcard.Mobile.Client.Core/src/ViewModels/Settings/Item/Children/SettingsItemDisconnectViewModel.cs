/*
 * Settings row of type Disconnect, titled from the localized Disconnect text, with the base's null
 * description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;
using ReactiveUI;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemDisconnectViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Disconnect;
        public override SettingsItemType Type => SettingsItemType.Disconnect;
    }
}
