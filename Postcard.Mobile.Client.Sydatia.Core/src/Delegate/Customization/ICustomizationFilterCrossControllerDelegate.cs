/*
 * Gives a filter screen its photo editor and receives either the chosen image filter transform on
 * save or a close.
 */
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization
{
    public interface ICustomizationFilterCrossControllerDelegate
    {
        IPhotoEditor GetPhotoEditor();

        void SaveClick(ImageFilterTransform transforms);

        void CloseClick();
    }
}
