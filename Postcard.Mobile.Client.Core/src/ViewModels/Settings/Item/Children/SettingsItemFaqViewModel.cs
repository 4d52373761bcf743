/*
 * Settings row of type Faq, titled with the localized Faq text and keeping the base's null
 * description.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.Settings;

namespace Postcard.Mobile.Client.Core.ViewModels.Settings.Item.Children
{
    public class SettingsItemFaqViewModel : SettingsItemViewModel
    {
        public override string Title => LocalizedModel.Faq;
        public override SettingsItemType Type => SettingsItemType.Faq;
    }
}
