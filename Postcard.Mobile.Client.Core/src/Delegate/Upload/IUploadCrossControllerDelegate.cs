/*
 * Gathers what the upload flow needs from the platform controller: the photo editor, a drawer
 * image source and thumbnail size for rendering, and async saves of the final image and its
 * thumbnail to given paths. It also carries lifecycle and connectivity notices.
 * SendOnPrepareUpload returns int ids, and SendOnUploadFinished takes a redirect URI together with
 * a list of int card ids.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Drawing = System.Drawing;

namespace Postcard.Mobile.Client.Core.Delegate.Upload
{
    public interface IUploadCrossControllerDelegate
    {
        IPhotoEditor GetPhotoEditor();

        List<int> SendOnPrepareUpload();

        void SendOnUploadStarted();

        void SendOnUploadFinished(string redirectUri, List<int> cardIds);

        void SendOnNeedLogin();

        void SendOnUploadCancelled();

        IImageSource GetDrawerImageSource();

        /// <summary>
        /// This is System.Drawing.Size through the alias, so the dimensions are integers.
        /// </summary>
        Drawing.Size GetThumbnailSize();

        Task SaveFinalImageAsync(IBitmap finalImage, string path);

        Task SaveFinalImageThumbnailAsync(IBitmap thumbnailImage, string path);

        void OnCheckForInternet();
        void OnNoInternetConnection();
    }
}
