using Postcard.Mobile.Client.Core.Models.Resources;

namespace Postcard.Mobile.Client.Core.ViewModels.Customization.Resources
{
    public class CustomizationStickersViewModel : CustomizationResourceViewModel<StickerSubject, Sticker>
    {
        public CustomizationStickersViewModel() : base()
        {
        }
    }
}
