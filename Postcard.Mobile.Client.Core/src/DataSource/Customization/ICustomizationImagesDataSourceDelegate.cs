/*
 * Lets the customization images data source ask the implementer for a drawer image source of a
 * given size and kind, Filter (0) or Others (1), and for the photo editor.
 */
using System.Drawing;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Postcard.Mobile.Client.Core.DataSource.Customization
{
    #region Interface, Union

    public enum CustomizationImagesDataSourceType
    {
        Filter = 0,
        Others = 1
    }

    public interface ICustomizationImagesDataSourceDelegate
    {
        IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type);
        IPhotoEditor GetPhotoEditor();
    }

    #endregion
}
