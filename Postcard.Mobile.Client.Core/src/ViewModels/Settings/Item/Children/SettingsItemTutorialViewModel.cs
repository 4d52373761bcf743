/*
 * Settings row of type Tutorial, titled with the localized Tutorial text and keeping the base's
 * null description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemTutorialViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Tutorial;
        public override SettingsItemType Type => SettingsItemType.Tutorial;
    }
}
