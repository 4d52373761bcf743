/*
 * Runs the card history screen. It loads pending and sent cards into two titled sections, answers
 * item actions from the view model, and renders per-card thumbnails. A thumbnail is made by
 * replaying a card's serialized photo transforms in a supplied photo editor with a resize
 * inserted. The resulting bitmap goes to the delegate to be saved, and that row is refreshed.
 * After a deletion the list is reloaded and the multiple-ready-cards label is recomputed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;

using Postcard.Mobile.Data.Entities;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.Helpers;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Serialization;
using Postcard.Mobile.Client.Core.ViewModels.History;
using Postcard.Mobile.Client.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Core.Services.Interfaces;

using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

using Quaritro.Persistence.Services;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using System.Threading;

namespace Postcard.Mobile.Client.Core.CrossControllers.History
{
    public class CardsHistoryCrossController
        : BaseCrossController<CardsHistoryViewModel>
        , IHistoryViewModelDelegate
    {
        /// <summary>
        /// Lazy, so the serializer is created only when the first thumbnail is generated.
        /// </summary>
        private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();

        #region Underlying variables

        System.WeakReference<IHistoryCrossControllerDelegate> _weakDelegate;

        #endregion Underlying variables

        #region Computed properties

        ICardService CardService { get; }
        ICardFolderService CardFolderService { get; }

        IDispatcherHelper DispatcherHelper { get; }

        HistoryLocalizedModel LocalizedModel { get; }

        ICrashTrackerService Crashes { get; }

        public IHistoryCrossControllerDelegate Delegate
        {
            // A private getter, so outside code can only assign the delegate. It returns null once
            // the weakly referenced target has been collected.
            private get
            {
                IHistoryCrossControllerDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new System.WeakReference<IHistoryCrossControllerDelegate>(value);
            }
        }


        #endregion Computed properties

        #region Constructor

        public CardsHistoryCrossController(ICardService cardService, HistoryLocalizedModel localizedModel, ICardFolderService cardFolderService, IDispatcherHelper dispatcherHelper, ICrashTrackerService crashes)
            : base()
        {
            CardService = cardService;
            LocalizedModel = localizedModel;
            CardFolderService = cardFolderService;
            DispatcherHelper = dispatcherHelper;
            Crashes = crashes;
        }

        #endregion Constructor

        private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

        #region Public functions

        /// <summary>
        /// Pending cards load before sent ones, sequentially. Section 0 holds pending cards and
        /// section 1 sent cards. The OnRefreshList method group binds Delegate immediately, so a
        /// live delegate is needed when this is called.
        /// </summary>
        public async Task GetCardsAsync()
        {
            var pendings = await GetPendingCardsAsync();
            var sendeds = await GetSendedCardsAsync();

            ViewModel.Sections = new List<CardItemSectionViewModel>()
            {
                new CardItemSectionViewModel()
                {
                    Title = LocalizedModel.PendingTitle,
                    Cards = pendings
                },
                new CardItemSectionViewModel()
                {
                    Title = LocalizedModel.SendedTitle,
                    Cards = sendeds
                }
            };

            DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnRefreshList);
        }

        /// <summary>
        /// Reloads the whole list after clearing, rather than removing one entry.
        /// </summary>
        async Task DeleteCardAsync(int id)
        {
            await CardService.ClearCardAsync(id);
            await GetCardsAsync();
        }

        #endregion Public functions

        #region Private helpers
        /// <summary>
        /// Cancellation is checked between each await. The deserialized transforms are added, then
        /// a ScaleFill resize to the delegate's thumbnail size is inserted second in the editor's
        /// list.
        /// </summary>
        public async Task GenerateThumbnailForCardAsync(int id, int itemSection, int itemRow, IPhotoEditor photoEditor, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Card card = await CardService.FirstOrDefaultAsync(id, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            var photoTransforms = card.Photo.Transforms;
            List<IImageTransform> imageTransforms = TransformSerializer.Deserialize(photoTransforms);
            Size thumbnailSize = Delegate.GetThumbnailSize();
            cancellationToken.ThrowIfCancellationRequested();
            photoEditor.AddTransforms(imageTransforms);
            photoEditor.InsertTransformAt(new ResizeTransform(thumbnailSize, scaleMode: ScaleMode.ScaleFill), 1);

            // The image source is disposed at the end of the block, after the thumbnail has been
            // saved.
            using (IImageSource imageSource = Delegate.GetDrawerImageSource())
            {
                cancellationToken.ThrowIfCancellationRequested();
                var thumbnailFilePath = await CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();
                try
                {
                    IBitmap thumb = photoEditor.ApplyTransformsOnImage(imageSource);
                    // A null bitmap skips both saving and the row refresh.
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
                            // The bitmap is released through the editor even when saving throws or
                            // cancellation is raised.
                            photoEditor.DisposeBitmap(thumb);
                        }
                        DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RefreshItemAtIndex(itemSection, itemRow));
                    }
                }
                catch (NullReferenceException e)
                {
                    Crashes.TrackError(e);
                }
                catch (ArgumentNullException e)
                {
                    Crashes.TrackError(e);
                }
            }
        }

        Task<List<CardItemViewModel>> GetPendingCardsAsync()
            => CardService.GetAllPendingAsync();
        
        Task<List<CardItemViewModel>> GetSendedCardsAsync()
            => CardService.GetAllSendedAsync();

        public async Task CheckHasMultipleReadyCardsToSendAsync()
        {
            var cards = await GetPendingCardsAsync();
            // A card counts as ready when it has at least one address, and the flag needs more
            // than one. For example, address counts [2, 0, 1] give readyCards 2, so the flag is
            // true and the label is formatted with 2.
            int readyCards = cards.Count(c => c.CardAddresses.Count > 0);
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                ViewModel.HasMultipleCardsReadyToSend = readyCards > 1;
                ViewModel.ReadyToSendMultipleCardTextLabel = string.Format(LocalizedModel.ReadyToSendMultipleCardsLabel, readyCards);
            });
        }

        #endregion

        public override CardsHistoryViewModel ViewModel
        {
            // Detaches the old view model before storing the new one. Null is stored in
            // base.ViewModel and left without a delegate.
            set
            {
                if (ViewModel == value) return;

                if (ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                base.ViewModel = value;
                if (value == null) return;

                ViewModel.Delegate = this;
            }
            get => base.ViewModel;
        }

        #region IHistoryViewModelDelegate

        public void OnEditCardClick(int id)
        {
            Delegate.EditCard(id);
        }

        public void OnSendCardClick(int id)
        {
            // A card with no addresses goes to editing instead of sending. The synchronous lookup
            // expects the card to exist.
            if (CardService.FirstOrDefault(id).CardAddresses.Count == 0)
            {
                Delegate.EditCard(id);
                return;
            }
            Delegate.SendCard(id);
        }

        public void OnSendCardsClick(List<int> id)
        {
        }

        public void OnReSendCardClick(int orderId)
        {
            Delegate.ReSendCard(orderId);
        }

        /// <summary>
        /// Order matters: delete and reload first, then notify the delegate, then recompute the
        /// ready-to-send label from the updated pending list.
        /// </summary>
        public async Task OnDeleteCardClickAsync(int id)
        {
            await DeleteCardAsync(id);

            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.CardDeleted(id));

            await CheckHasMultipleReadyCardsToSendAsync();
        }

        public void OnCancelClick()
        {
            Delegate.Cancel();
        }
        #endregion
    }
}
