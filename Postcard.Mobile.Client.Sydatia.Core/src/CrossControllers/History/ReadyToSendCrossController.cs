/*
 * Backs a screen that lists pending cards with at least one address, shows a thumbnail per row,
 * and forwards the selected card ids to the platform delegate for sending. The ViewModel setter
 * wires the view model's Delegate to this controller, so the view model's send action arrives in
 * OnSendCards. The platform delegate, held only weakly, supplies the thumbnail size, a drawer
 * image source, bitmap saving and row refreshes. Rows are addressed by a single index, since this
 * list has no sections.
 */
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Data.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History
{
	public class ReadyToSendCrossController : BaseCrossController<ReadyToSendViewModel>, IReadyToSendViewModelDelegate
	{
		/// <summary>
		/// Weak reference so the platform-side delegate can be collected independently of this
		/// controller.
		/// </summary>
		WeakReference<IReadyToSendCrossControllerDelegate> _weakDelegate;

		ICardService CardService { get; }
		ICardFolderService CardFolderService { get; }
		IDispatcherHelper DispatcherHelper { get; }
		ICrashTrackerService Crashes { get; }


		public IReadyToSendCrossControllerDelegate Delegate
		{
			private get
			{
				IReadyToSendCrossControllerDelegate target = null;
				// _weakDelegate is used without a null check, so Delegate must be assigned before
				// it is first read.
				_weakDelegate.TryGetTarget(out target);
				return target;
			}
			set
			{
				_weakDelegate = new WeakReference<IReadyToSendCrossControllerDelegate>(value);
			}
		}

		public override ReadyToSendViewModel ViewModel
		{
			get
			{
				return base.ViewModel;
			}
			// Clears the old view model's Delegate before attaching the new one; the same instance
			// is a no-op and null just detaches.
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

		public ReadyToSendCrossController(ICardService cardService, IDispatcherHelper dispatcherHelper, ICardFolderService cardFolderService, ICrashTrackerService crashes)
		{
			CardService = cardService;
			DispatcherHelper = dispatcherHelper;
			CardFolderService = cardFolderService;
			Crashes = crashes;
		}

		async Task<List<CardItemViewModel>> GetPendingCardsAsync()
		{
			return await CardService.GetAllPendingAsync();
		}

		/// <summary>
		/// Renders the card's stored transforms, plus a resize to the delegate's thumbnail size,
		/// onto the drawer image. The result is saved at the card's thumbnail path and the row at
		/// itemRow is then refreshed on the UI thread. Cancellation is checked around each await.
		/// </summary>
		public async Task GenerateThumbnailForCardAsync(int id, int itemRow, IPhotoEditor photoEditor, CancellationToken cancellationToken = default)
		{
			cancellationToken.ThrowIfCancellationRequested();
			Card card = await CardService.FirstOrDefaultAsync(id, cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();

			string transformsSerialized = card.Photo.Transforms;
			var transforms = TransformSerializer.Deserialize(transformsSerialized);

			Size thumbSize = Delegate.GetThumbnailSize();
			cancellationToken.ThrowIfCancellationRequested();

			photoEditor.AddTransforms(transforms);
			// The resize goes in at index 1 of the editor's transform list, after the first
			// deserialized transform.
			photoEditor.InsertTransformAt(new ResizeTransform(thumbSize), 1);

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
						try
						{
							cancellationToken.ThrowIfCancellationRequested();
							await Delegate.OnThumbnailImageGeneratedAsync(thumb, thumbPath);
							cancellationToken.ThrowIfCancellationRequested();
						}
						finally
						{
							// Releases the bitmap whether or not saving completes.
							photoEditor.DisposeBitmap(thumb);
						}
						DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.RefreshItemAtIndex(itemRow));
					}
				}
				catch (NullReferenceException ex)
				{
					// Only NullReferenceException is reported and swallowed here; any other
					// exception, including cancellation, reaches the caller.
					Crashes.TrackError(ex, null);
				}
			}
		}

		/// <summary>
		/// Keeps pending cards whose address list is non-empty, in their original order. For
		/// example, pending cards with 0, 2 and 1 addresses give a two-item list.
		/// </summary>
		public async Task<List<CardItemViewModel>> GetAllCardsReadyToSendAsync()
		{
			var pendings = await GetPendingCardsAsync();

			return pendings.Where(c => c.CardAddresses.Count > 0).ToList();
		}

		/// <summary>
		/// Forwards the chosen ids unchanged to the platform delegate's SendCards.
		/// </summary>
		public void OnSendCards(ReadyToSendViewModel viewModel, List<int> ids)
		{
			Delegate.SendCards(ids);
		}
	}
}
