/*
 * Drives the list of cards ready to send. It reads pending cards from the card service and keeps
 * those with at least one address. It renders per-card thumbnails and forwards send requests. The
 * controller and its view model point at each other: setting ViewModel makes this object the view
 * model's delegate, and the view model then calls OnSendCards back. Platform work goes through the
 * weakly held Delegate: the thumbnail size, the source image, saving a bitmap, refreshing a row
 * and sending. A Delegate must be set before GenerateThumbnailForCardAsync or OnSendCards runs,
 * because both read it without a null check.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;

using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Serialization;
using Postcard.Mobile.Client.Core.Services.Interfaces;

using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Persistence.Services;
using Postcard.Mobile.Client.Core.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.History;
using System.Threading;

namespace Postcard.Mobile.Client.Core.CrossControllers.History
{
    public class ReadyToSendCrossController
        : BaseCrossController<ReadyToSendViewModel>
        , IReadyToSendViewModelDelegate
    {
        /// <summary>
        /// Created on first use of TransformSerializer, so a controller that never renders a
        /// thumbnail never builds the serializer.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();

        #region Underlying variables

        /// <summary>
        /// Weak so the controller does not keep the platform delegate alive; once the target is
        /// collected, Delegate reads as null.
        /// </summary>
        System.WeakReference<IReadyToSendCrossControllerDelegate> _weakDelegate;

        #endregion Underlying variables

        #region Computed properties

        ICardService CardService { get; }
        ICardFolderService CardFolderService { get; }

        IDispatcherHelper DispatcherHelper { get; }

        ICrashTrackerService Crashes { get; }

        public IReadyToSendCrossControllerDelegate Delegate
        {
            private get
            {
                IReadyToSendCrossControllerDelegate @delegate = null;
                _weakDelegate.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new System.WeakReference<IReadyToSendCrossControllerDelegate>(value);
            }
        }

        #endregion Computed properties

        #region Constructor

        public ReadyToSendCrossController(ICardService cardService, IDispatcherHelper dispatcherHelper, ICardFolderService cardFolderService, ICrashTrackerService crashes)
            : base()
        {
            CardService = cardService;
            DispatcherHelper = dispatcherHelper;
            CardFolderService = cardFolderService;
            Crashes = crashes;
        }

        #endregion Constructor

        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        #region Private methods

        async Task<List<CardItemViewModel>> GetPendingCardsAsync()
            => await CardService.GetAllPendingAsync();

        #endregion Private methods

        #region Public functions
        /// <summary>
        /// Renders one card's thumbnail. The card's stored transform list is deserialized and added
        /// to the supplied editor, and a ScaleFill resize to the delegate's thumbnail size is
        /// inserted at index 1. The whole chain is then applied to the delegate's image source. The
        /// bitmap goes to the delegate to be saved at the card's thumbnail path, and row itemRow is
        /// refreshed on the UI thread. Cancellation is checked around each await and after the
        /// save.
        /// </summary>
        public async Task GenerateThumbnailForCardAsync(int id, int itemRow, IPhotoEditor photoEditor, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Card card = await CardService.FirstOrDefaultAsync(id, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            var photoTransforms = card.Photo.Transforms;
            List<IImageTransform> imageTransforms = TransformSerializer.Deserialize(photoTransforms);
            Size thumbnailSize = Delegate.GetThumbnailSize();
            cancellationToken.ThrowIfCancellationRequested();
            photoEditor.AddTransforms(imageTransforms);
            // Index 1 puts the resize directly after the first transform of the deserialized
            // chain, not at its start or end.
            photoEditor.InsertTransformAt(new ResizeTransform(thumbnailSize, scaleMode: ScaleMode.ScaleFill), 1);

            // The image source is disposed when this block ends, whether rendering succeeds, is
            // cancelled or throws.
            using (IImageSource imageSource = Delegate.GetDrawerImageSource())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var thumbnailFilePath = await CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    IBitmap thumb = photoEditor.ApplyTransformsOnImage(imageSource);
                    if (thumb is not null)
                    {
                        try
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            await Delegate.OnThumbnailImageGeneratedAsync(thumb, thumbnailFilePath);
                            cancellationToken.ThrowIfCancellationRequested();
                        }
                        finally
                        {
                            // Disposed in finally so a failed save, or a cancellation right after
                            // it, does not leave the bitmap undisposed.
                            photoEditor.DisposeBitmap(thumb);
                        }
                        // Reached only when a bitmap was produced and saved; a null result skips
                        // the refresh.
                        DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RefreshItemAtIndex(itemRow));
                    }
                }
                catch (NullReferenceException e)
                {
                    // Only a NullReferenceException from rendering, saving or the refresh call is
                    // caught and reported. Other exceptions, including cancellation, reach the
                    // caller.
                    Crashes.TrackError(e);
                }
            }
        }

        public override ReadyToSendViewModel ViewModel 
        { 
            set
            {
                // Reassigning the same instance is a no-op; otherwise the old view model's
                // delegate is cleared first so it stops calling back into this controller.
                if (ViewModel == value) return;

                if(ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                // A null value stops after detaching, without assigning the base property.
                if (value == null) return;
                base.ViewModel = value;

                ViewModel.Delegate = this;
            }
            get => base.ViewModel; 
        }

        /// <summary>
        /// Keeps only pending cards with at least one address; for example, three pending cards
        /// with 2, 0 and 1 addresses give a list of two.
        /// </summary>
        public async Task<List<CardItemViewModel>> GetAllCardsReadyToSendAsync()
            => (await GetPendingCardsAsync()).Where(c => c.CardAddresses.Count > 0).ToList();

        #endregion

        #region IReadyToSendViewModelDelegate

        /// <summary>
        /// Called by the view model when the user sends; the selected ids are passed to the
        /// platform delegate unchanged.
        /// </summary>
        public void OnSendCards(ReadyToSendViewModel viewModel, List<int> ids)
        {
            Delegate.SendCards(ids);
        }


        #endregion
    }
}
