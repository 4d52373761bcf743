/*
 * Text customization view model actions: delete one drawn text transform, save, or close.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization
{
    public interface ICustomizationTextViewModelDelegate
    {
        void OnDeleteDrawTransformClick(DrawTextTransform drawTransform);

        void OnSaveClick();

        void OnCloseClick();
    }
}
