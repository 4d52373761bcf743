/*
 * Declares the handlers that postcard editing code calls for user actions: moving between steps,
 * sending, photo edits on an IPhotoEditorView, applying filter, sticker, overlay and text
 * transforms, adding or deleting video, and changing message, font settings, layout and
 * recipients. It also declares one query, GetLayouts, which returns a List<Layout>, the same type
 * IAppConfigurationService exposes as AvailableLayouts. Members that return Task must be awaited,
 * and the others are synchronous.
 */
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Postcard
{
    public interface IPostcardViewModelDelegate
    {
        public void OnNextStepClick();

        public void OnPreviousStepClick();

        public Task OnSendCardClickAsync();

        public void OnMessageClick();

        public void OnRecipientsClick();

        /// <summary>
        /// Photo-editing callbacks take the IPhotoEditorView as an argument, so each call hands the
        /// handler the view it should act on.
        /// </summary>
        public void OnRotatePicture(IPhotoEditorView photoEditorView);

        public void OnFilterClick(IPhotoEditorView photoEditorView);

        /// <summary>
        /// fromStep carries a Step value, and OnWantAddOrEditVideoClick takes the same argument.
        /// </summary>
        public void OnAddVideoClick(Step fromStep);

        public void OnOverlayClick();

        public void OnTextClick();

        public void OnStickersClick();

        public void OnWantAddOrEditVideoClick(Step fromStep);

        public Task OnDeleteVideoClickAsync();

        /// <summary>
        /// Among the apply methods, only this one also takes the editor view; the sticker, overlay
        /// and text methods take only their transform.
        /// </summary>
        public void OnApplyFilter(IPhotoEditorView photoEditorView, ImageFilterTransform imageFilterTransform);

        public void OnApplyStickers(DrawImageTransform drawImageTransform);

        public void OnApplyOverlay(IViewableTransform drawImageOvelayTransform);

        public void OnApplyText(DrawTextTransform drawTextTransform);

        public void OnChangeLayout(Layout layout);

        public Task OnChangeMessageAsync(string message);

        public Task OnChangeFontSettingsAsync(FontSettings fontSettings);

        public Task OnChangeRecipientsAsync(List<RecipientItemViewModel> recipients);

        public void OnResetTransforms(IPhotoEditorView photoEditorView);

        public void OnChangePicture(IPhotoEditorView photoEditorView);

        /// <summary>
        /// Transforms arrive as a single string, the type ITransformSerializer.Serialize returns
        /// and ICardService.SetTransformsAsync accepts.
        /// </summary>
        public void OnTransformsChange(string transforms);

        public void OnBackClick();

        public Task OnResendEventAsync();

        /// <summary>
        /// The duration is an int count of seconds, and the path and file name are passed
        /// separately, matching the int and string parameters of ICardService.SetVideoAsync.
        /// </summary>
        public Task OnVideoChangeAsync(int durationInSeconds, string path, string fileNameWithExtension);

        public void OnProposeToAddVideo();

        public List<Layout> GetLayouts();

        public Task OnPlayVideoCommandClickAsync();
    }
}
