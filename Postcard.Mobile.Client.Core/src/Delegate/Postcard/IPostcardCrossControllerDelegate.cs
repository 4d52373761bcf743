/*
 * Postcard editor callbacks: clicks on message, recipients, filter (given the photo editor view),
 * overlay, text and stickers; card validated or incomplete; a prompt to add a video; playback of a
 * video by path; back with or without a save prompt; a video edit-or-remove alert; and async,
 * cancellable loading of an image from a file path.
 */
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Delegate.Postcard
{
    public interface IPostcardCrossControllerDelegate
    {
        void MessageClick();
        void RecipientsClick();
        void FilterClick(IPhotoEditorView photoEditorView);
        void OverlayClick();
        void TextClick();
        void StickersClick();
        void OnCardValidate();
        void OnCardIncomplet(AlertViewModel alertViewModel);
        void OnProposeToAddVideo(AlertViewModel alertViewModel);
        void OnPlayVideoAtPath(string path);
        void OnBackWithAskAlertForSavingCard();
        void OnBack();
        void OnShowEditOrRemoveAlertVideo();
        Task<IImageSource> GetImageSourceFromPathAsync(string imageFilePath, CancellationToken cancellationToken = default);
    }
}
