/*
 * Platform callbacks for the card history list: edit or send a card by id, resend by order id,
 * cancel, and refresh. For thumbnails, the platform gives the drawer image source and thumbnail
 * size, stores each generated bitmap at a path, and refreshes the item at a section and row. Card
 * detail download errors arrive as text.
 */
using System.Drawing;
using System.Threading.Tasks;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    public interface IHistoryCrossControllerDelegate
    {
        void EditCard(int id);

        void SendCard(int id);

        void ReSendCard(int orderId);

        void Cancel();

        void OnRefreshList();

        IImageSource GetDrawerImageSource();

        Task OnThumbnailImageGeneratedAsync(IBitmap thumbnailImage, string path);

        void RefreshItemAtIndex(int section, int row);

        Size GetThumbnailSize();

        void OnDownloadCardDetailsError(string error);
    }
}
