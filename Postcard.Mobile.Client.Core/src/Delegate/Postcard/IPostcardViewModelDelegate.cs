/*
 * Declares the callbacks a postcard-editing view model raises toward its delegate. These cover
 * step navigation, sending, video handling, message, font and recipient changes, and photo-editor
 * transforms. Members that act on the picture take an IPhotoEditorView, so the handler works on
 * the editor the view shows. GetLayouts is the only member that returns data; the rest return void
 * or a plain Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Core.Models;
using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Data.Entities.Owned;

namespace Postcard.Mobile.Client.Core.Delegate.Postcard
{
    public interface IPostcardViewModelDelegate
    {
        void OnNextStepClick();
        void OnPreviousStepClick();
        Task OnSendCardClickAsync();
        void OnMessageClick();
        void OnRecipientsClick();
        void OnRotatePicture(IPhotoEditorView photoEditorView);
        void OnFilterClick(IPhotoEditorView photoEditorView);
        void OnAddVideoClick();
        void OnOverlayClick();
        void OnTextClick();
        void OnStickersClick();
        void OnWantAddOrEditVideoClick();
        Task OnDeleteVideoClickAsync();
        void OnApplyFilter(IPhotoEditorView photoEditorView, ImageFilterTransform imageFilterTransform);
        void OnApplyStickers(DrawImageTransform drawImageTransform);
        void OnApplyOverlay(IViewableTransform drawImageOvelayTransform);
        void OnApplyText(DrawTextTransform drawTextTransform);
        void OnChangeLayout(Layout layout);
        Task OnChangeMessageAsync(string message);
        Task OnChangeFontSettingsAsync(FontSettings fontSettings);
        Task OnChangeRecipientsAsync(List<RecipientItemViewModel> recipients);
        void OnResetTransforms(IPhotoEditorView photoEditorView);
        void OnChangePicture(IPhotoEditorView photoEditorView);
        /// <summary>
        /// The transforms arrive already flattened into a string here, whereas the OnApply members
        /// pass transform objects.
        /// </summary>
        void OnTransformsChange(string transforms);
        void OnBackClick();
        Task OnResendEventAsync();
        /// <summary>
        /// Duration is given in whole seconds, and the path and the file name with its extension
        /// come as separate strings.
        /// </summary>
        Task OnVideoChangeAsync(int durationInSeconds, string path, string fileNameWithExtension);
        void OnProposeToAddVideo();
        List<Layout> GetLayouts();
        Task OnPlayVideoCommandClickAsync();
    }
}
