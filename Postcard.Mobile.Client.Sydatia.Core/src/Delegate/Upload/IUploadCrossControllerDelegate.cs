/*
 * Declares what upload code needs from its host. On the rendering side, that is the photo editor,
 * the drawer image source and the thumbnail size; for output, it is the async saves of the final
 * image and its thumbnail. It also declares notices for when an upload is prepared, started,
 * finished, cancelled or needs login, and connectivity callbacks.
 */
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;

public interface IUploadCrossControllerDelegate
{
    IPhotoEditor GetPhotoEditor();

    /// <summary>
    /// Returns card ids as a List&lt;int&gt;, and SendOnUploadFinished later takes a
    /// List&lt;int&gt; of card ids alongside the redirect URI.
    /// </summary>
    List<int> SendOnPrepareUpload();

    void SendOnUploadStarted();

    void SendOnUploadFinished(string redirectUri, List<int> cardIds);

    void SendOnNeedLogin();

    void SendOnUploadCancelled();

    IImageSource GetDrawerImageSource();

    /// <summary>
    /// This Size is System.Drawing.Size, whose width and height are ints, unlike the float SizeF
    /// used by ICardRatio.
    /// </summary>
    Size GetThumbnailSize();

    Task SaveFinalImageAsync(IBitmap finalImage, string path);

    Task SaveFinalImageThumbnailAsync(IBitmap thumbnailImage, string path);

    void OnCheckForInternet();

    void OnNoInternetConnection();
}
