/*
 * Supplies a customization image list with drawer image sources, sized and chosen by data source
 * type, and with the photo editor they apply to.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System.Drawing;

namespace Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization
{
    public interface ICustomizationImagesDataSourceDelegate
    {
        IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type);

        IPhotoEditor GetPhotoEditor();
    }
}
