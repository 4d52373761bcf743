/*
 * Settings row of type Cgu, titled with the localized Cgu text and keeping the base's null
 * description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemCguViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Cgu;
        public override SettingsItemType Type => SettingsItemType.Cgu;
    }
}
