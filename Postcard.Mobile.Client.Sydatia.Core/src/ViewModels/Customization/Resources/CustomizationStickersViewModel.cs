/*
 * Sticker picker: binds the resource-list base to StickerSubject and Sticker, and its subject list
 * starts empty.
 */
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Sticker;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources
{
    public class CustomizationStickersViewModel : CustomizationResourceViewModel<StickerSubject, Sticker>
    {
        public CustomizationStickersViewModel() : base()
        {
        }
    }
}
