/*
 * Settings row of type Debug, titled with the localized Debug text and keeping the base's null
 * description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemDebugViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Debug;
        public override SettingsItemType Type => SettingsItemType.Debug;
    }
}
