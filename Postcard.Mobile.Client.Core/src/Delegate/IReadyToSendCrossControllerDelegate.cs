/*
 * Ready-to-send callbacks: thumbnail size, drawer image source, an async hook for each generated
 * thumbnail and its path, refresh of one row by index, and sending a list of card ids.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Postcard.Mobile.Client.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IReadyToSendCrossControllerDelegate
    {
        Size GetThumbnailSize();
        IImageSource GetDrawerImageSource();
        Task OnThumbnailImageGeneratedAsync(IBitmap thumbnailImage, string path);
        void RefreshItemAtIndex(int row);
        void SendCards(List<int> ids);
    }
}
