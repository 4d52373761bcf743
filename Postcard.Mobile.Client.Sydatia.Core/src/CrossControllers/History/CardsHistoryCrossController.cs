/*
 * Loads the user's pending and sent cards into a two-section history view model, renders a
 * thumbnail per card, and turns view-model clicks into calls on a platform delegate. The ViewModel
 * setter points the view model's Delegate at this controller, so clicks arrive through the
 * IHistoryViewModelDelegate methods. The platform delegate is held only weakly and supplies the
 * thumbnail size, a drawer image source, saving of the bitmap, and list or row refreshes. Those
 * refreshes are posted through the dispatcher helper. Deleting a card reloads both sections and
 * then recounts the cards ready to send in the background.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Postcard.Mobile.Data.Entities;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using System.Drawing;
using AsyncAwaitBestPractices;
using System.Threading;
using Quaritro.Xamarin.PhotoEditor.Image;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History
{
	public class CardsHistoryCrossController : BaseCrossController<CardsHistoryViewModel>, IHistoryViewModelDelegate
	{
		/// <summary>
		/// Weak reference so this controller does not keep the platform-side delegate alive; the
		/// Delegate getter yields null once the target is collected.
		/// </summary>
		WeakReference<IHistoryCrossControllerDelegate> _weakDelegate;

		ICardService CardService { get; }
		ICardFolderService CardFolderService { get; }
		IDispatcherHelper DispatcherHelper { get; }
		HistoryLocalizedModel LocalizedModel { get; }
		ICrashTrackerService Crashes { get; }

		public IHistoryCrossControllerDelegate Delegate
		{
			// Returns null when no delegate was assigned or it was collected; the methods below
			// dereference it directly, so a delegate must be set before they run.
			private get
			{
				IHistoryCrossControllerDelegate target = null;
				_weakDelegate?.TryGetTarget(out target);
				return target;
			}
			set
			{
				_weakDelegate = new WeakReference<IHistoryCrossControllerDelegate>(value);
			}
		}

		public override CardsHistoryViewModel ViewModel
		{
			get
			{
				return base.ViewModel;
			}

			// Detaches the previous view model by clearing its Delegate before attaching the new
			// one, so an old view model stops routing clicks here; assigning the same instance
			// does nothing and null only detaches.
			set
			{
				if (ViewModel == value)
				{
					return;
				}
				if (ViewModel != null)
				{
					ViewModel.Delegate = null;
				}

				if (value == null)
				{
					base.ViewModel = null;
					return;
				}

				base.ViewModel = value;
				ViewModel.Delegate = this;
			}
		}

		readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();
		JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

		public CardsHistoryCrossController(ICardService cardService, HistoryLocalizedModel localizedModel, ICardFolderService cardFolderService, IDispatcherHelper dispatcherHelper, ICrashTrackerService crashes)
		{
			CardService = cardService;
			LocalizedModel = localizedModel;
			CardFolderService = cardFolderService;
			DispatcherHelper = dispatcherHelper;
			Crashes = crashes;
		}

		/// <summary>
		/// The two lists are fetched one after the other, then Sections is replaced wholesale with
		/// pending at index 0 and sent at index 1, and the refresh is posted to the UI thread.
		/// </summary>
		public async Task GetCardsAsync()
		{
			List<CardItemViewModel> pendings = await GetPendingCardsAsync();
			List<CardItemViewModel> sends = await GetSendedCardsAsync();

			ViewModel.Sections = new List<CardItemSectionViewModel>
			{
				new CardItemSectionViewModel
				{
					Title = LocalizedModel.PendingTitle,
					Cards = pendings
				},
				new CardItemSectionViewModel
				{
					Title = LocalizedModel.SendedTitle,
					Cards = sends
				}
			};

			DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnRefreshList);
		}

		/// <summary>
		/// Clears the card, then rebuilds the whole history so both sections reflect the removal.
		/// </summary>
		async Task DeleteCardAsync(int id)
		{
			await CardService.ClearCardAsync(id);
			await GetCardsAsync();
		}

		/// <summary>
		/// Loads the card, deserializes its stored photo transforms into the given editor, and
		/// renders them on the delegate's drawer image. The delegate saves the bitmap to the card's
		/// thumbnail path, and the row is then refreshed. Cancellation is checked around each await
		/// and surfaces as OperationCanceledException to the caller.
		/// </summary>
		public async Task GenerateThumbnailForCardAsync(int id, int itemSection, int itemRow, IPhotoEditor photoEditor, CancellationToken cancellationToken = default)
		{
			cancellationToken.ThrowIfCancellationRequested();
			Card card = await CardService.FirstOrDefaultAsync(id, cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();


			string transformsSerialized = card.Photo.Transforms;
			var transforms = TransformSerializer.Deserialize(transformsSerialized);

			Size thumbSize = Delegate.GetThumbnailSize();
			cancellationToken.ThrowIfCancellationRequested();

			photoEditor.AddTransforms(transforms);
			// The resize to the delegate's thumbnail size is placed at index 1 of the editor's
			// transform list, right after the first deserialized transform.
			photoEditor.InsertTransformAt(new ResizeTransform(thumbSize), 1);

			// The image source is disposed when this block ends, whether rendering succeeds or
			// throws.
			using (var imageSource = Delegate.GetDrawerImageSource())
			{
				cancellationToken.ThrowIfCancellationRequested();
				string thumbPath = await CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
				cancellationToken.ThrowIfCancellationRequested();

				try
				{
					var thumb = photoEditor.ApplyTransformsOnImage(imageSource);
					if (thumb != null)
					{
						// The finally releases the rendered bitmap even if saving fails or
						// cancellation is requested mid-save.
						try
						{
							cancellationToken.ThrowIfCancellationRequested();
							await Delegate.OnThumbnailImageGeneratedAsync(thumb, thumbPath);
							cancellationToken.ThrowIfCancellationRequested();
						}
						finally
						{
							photoEditor.DisposeBitmap(thumb);
						}
						// The row refresh is posted only after a bitmap was produced and saved.
						DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RefreshItemAtIndex(itemSection, itemRow));
					}
				}
				catch (NullReferenceException ex)
				{
					// Null-reference and null-argument failures while rendering or saving are
					// reported and swallowed, so the row keeps its previous image; other
					// exceptions, including cancellation, propagate.
					Crashes.TrackError(ex, null);
				}
				catch (ArgumentNullException ex)
				{
					Crashes.TrackError(ex, null);
				}
			}
		}

		Task<List<CardItemViewModel>> GetPendingCardsAsync()
		{
			return CardService.GetAllPendingAsync();
		}

		Task<List<CardItemViewModel>> GetSendedCardsAsync()
		{
			return CardService.GetAllSendedAsync();
		}

		/// <summary>
		/// A pending card counts as ready when it has at least one address. For example, pending
		/// cards with 2, 0 and 1 addresses give readyCards = 2, so HasMultipleCardsReadyToSend
		/// becomes true and the label is formatted with 2.
		/// </summary>
		public async Task CheckHasMultipleReadyCardsToSendAsync()
		{
			var pendings = await GetPendingCardsAsync();

			var readyCards = pendings.Count(c => c.CardAddresses.Count > 0);
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				ViewModel.HasMultipleCardsReadyToSend = readyCards > 1;
				ViewModel.ReadyToSendMultipleCardTextLabel = string.Format(LocalizedModel.ReadyToSendMultipleCardsLabel, readyCards);
			});
		}

		public void OnEditCardClick(int id)
		{
			Delegate.EditCard(id);
		}

		/// <summary>
		/// Uses the synchronous lookup. A card without any address opens the editor instead of
		/// sending, so the user can add a recipient first.
		/// </summary>
		public void OnSendCardClick(int id)
		{
			var card = CardService.FirstOrDefault(id);
			if (card.CardAddresses.Count == 0)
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

		public async Task OnDeleteCardClickAsync(int id)
		{
			await DeleteCardAsync(id);

			// The recount is fire-and-forget, so this method completes after the reload without
			// waiting for it, and its exceptions are not rethrown here.
			CheckHasMultipleReadyCardsToSendAsync().SafeFireAndForget();
		}

		public void OnCancelClick()
		{
			Delegate.Cancel();
		}
	}
}
