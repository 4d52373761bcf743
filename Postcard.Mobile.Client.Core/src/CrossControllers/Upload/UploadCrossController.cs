/*
 * Uploads the selected cards. After a connectivity and login check, it renders each card's final
 * image and thumbnail to disk, then sends all loaded cards through the upload service. While this
 * runs, a timer writes simulated progress and messages to the view model. Cards and
 * _fakeUploadTimer are shared by PrepareUploadAsync, UploadCardAsync and OnUploadCancelled. Cards
 * is cleared at the start of each run and filled as cards load, and the timer is disposed on
 * completion, on cancel and on the failures that are rethrown. Rendering and saving go through the
 * weakly held platform delegate and the photo editor it supplies.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Client.Core.Analytics;
using Postcard.Mobile.Client.Core.CrossControllers.Cards;
using Postcard.Mobile.Client.Core.Delegate.Upload;
using Postcard.Mobile.Client.Core.Handler;
using Postcard.Mobile.Client.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Core.Interfaces;
using Postcard.Mobile.Client.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Core.Serialization;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.Services.Interfaces;
using Postcard.Mobile.Client.Core.ViewModels.Upload;
using Postcard.Mobile.Data.Bases.EntityFrameworkCore;
using Postcard.Mobile.Data.Entities;
using ReactiveUI;

namespace Postcard.Mobile.Client.Core.CrossControllers.Upload
{
	public class UploadCrossController : BaseCrossController<UploadViewModel>, IUploadViewModelDelegate
	{
		/// <summary>
		/// A saved final image of this many bytes or fewer makes GenerateAndSaveFinalImageAsync
		/// throw ImageGenerationFileSizeException.
		/// </summary>
		private const int MinFileSizeInBytes = 38000;

		private readonly Lazy<JsonTransformSerializer> _transformSerializer =
			new Lazy<JsonTransformSerializer>();

		#region Fields

		/// <summary>
		/// Drives the simulated progress during an upload; set to null wherever it is disposed.
		/// </summary>
		private System.Threading.Timer _fakeUploadTimer;
		private WeakReference<IUploadCrossControllerDelegate> _weakDelegate;
		private IPhotoEditor _photoEditor;

		#endregion

		#region Properties
		
		private UploadLocalizedModel LocalizedModel { get; }
		private IUploadService UploadService { get; }
		private ICardService CardService { get; }
		private ILoginService LoginService { get; }
		private IDispatcherHelper DispatcherHelper { get; }
		private IConnectivityService ConnectivityService { get; }
		private IExceptionsInteractionHandler ExceptionsHandler { get; }
		private ICardFolderService CardFolderService { get; }
		private ICrashTrackerService Crashes { get; }
		private ICardRatio CardRatio { get; }
		private System.Collections.Generic.List<Card> Cards { get; set; }
		private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;
		private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

		public IUploadCrossControllerDelegate Delegate
		{
			get
			{
				IUploadCrossControllerDelegate value = null;
				_weakDelegate?.TryGetTarget(out value);
				return value;
			}
			set => _weakDelegate = new WeakReference<IUploadCrossControllerDelegate>(value);
		}

		/// <summary>
		/// Fetched from the delegate on first use and cached; while no delegate is alive it stays
		/// null, and the next read asks again.
		/// </summary>
		public IPhotoEditor PhotoEditor => _photoEditor ??= Delegate?.GetPhotoEditor();

		public override UploadViewModel ViewModel
		{
			get => base.ViewModel;
			set
			{
				if (ViewModel == value)
					return;

				if (ViewModel != null)
					ViewModel.Delegate = null;

				if (value == null)
					return;

				base.ViewModel = value;
				ViewModel.Delegate = this;
			}
		}

		#endregion

		#region Constructors

		public UploadCrossController(
			IUploadService uploadService,
			ICardService cardService,
			ILoginService loginService,
			IDispatcherHelper dispatcherHelper,
			IConnectivityService connectivityService,
			IExceptionsInteractionHandler exceptionsHandler,
			ICardFolderService cardFolderService,
			IPostcardAnalyticsEventService mPAnalyticsEventService,
			ICardRatio cardRatio,
			UploadLocalizedModel localizedModel,
			ICrashTrackerService crashes)
		{
			UploadService = uploadService;
			CardService = cardService;
			LoginService = loginService;
			DispatcherHelper = dispatcherHelper;
			ConnectivityService = connectivityService;
			ExceptionsHandler = exceptionsHandler;
			CardFolderService = cardFolderService;
			Cards = new System.Collections.Generic.List<Card>();
			LocalizedModel = localizedModel;
			Crashes = crashes;
			PostcardAnalyticsEventService = mPAnalyticsEventService;
			CardRatio = cardRatio;
		}

		#endregion


		#region Methods

		public async System.Threading.Tasks.Task StartUploadAsync(System.Threading.CancellationToken cancellationToken)
		{
			var connectivity = ConnectivityService.CheckConnectivity();

			// OnCheckForInternet is posted before the result is acted on, whether or not there is
			// a connection.
			DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnCheckForInternet());
			
			if (connectivity)
			{
				cancellationToken.ThrowIfCancellationRequested();
				await PrepareUploadAsync(cancellationToken);
			}
			else
			{
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnNoInternetConnection);
			}
		}

		private async Task PrepareUploadAsync(CancellationToken cancellationToken)
		{
			// Card ids are read from the delegate before the login check; a logged-out user gets
			// SendOnNeedLogin, with nothing rendered or uploaded.
			var cardIds = Delegate.SendOnPrepareUpload();
			var isLoggedIn = await LoginService.IsLoggedInAsync(cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();
			if (!isLoggedIn)
			{
				DispatcherHelper.CheckBeginInvokeOnUI(Delegate.SendOnNeedLogin);
				return;
			}
			// Locals captured by the timer callback: progress rises 0.01 per tick and is shown
			// capped at max, and time counts seconds at 0.2 per tick.
			var progress = 0.0f;
			var max = 0.95f;
			var time = 0.0f;

			Cards.Clear();
			_fakeUploadTimer?.Dispose();
			// Fires at once and then every 200 ms on a timer thread, so view model writes are
			// dispatched to the UI. After 50 ticks (about 10 s) the shown progress is 0.5, and
			// from tick 95 on it stays at 0.95. The message switches once time reaches 15 and
			// again at 30, about 75 and 150 ticks in.
			_fakeUploadTimer = new System.Threading.Timer(
				state =>
				{
					string message;
					progress += 0.01f;
					var newProgress = Math.Min(progress, max);

					if (time < 15)
					{
						message = LocalizedModel.SendingMessage;
					}
					else if (time < 30)
					{
						message = LocalizedModel.PatienceMessage;
					}
					else
					{
						message = LocalizedModel.FinalizeMessage;
					}

					DispatcherHelper.CheckBeginInvokeOnUI(() =>
					{
						ViewModel.Progress = newProgress;
						ViewModel.UploadMessage = message;
					});

					time += 0.200f;
				},
				null,
				0,
				200
			);

			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				Delegate.SendOnUploadStarted();
				ViewModel.UploadStarted = true;
			});

			// The drawer image source is the base every card is rendered on, and it is disposed
			// after the loop.
			using (var whiteImage = Delegate.GetDrawerImageSource())
			{
				foreach (var cardId in cardIds)
				{
					Card card;
					try
					{
						card = await CardService.FirstOrDefaultAsync(cardId, cancellationToken);
					}
					catch
					{
						// A failed card load stops the timer before the exception goes to the
						// caller.
						_fakeUploadTimer?.Dispose();
						_fakeUploadTimer = null;
						throw;
					}
					cancellationToken.ThrowIfCancellationRequested();
					Cards.Add(card);

					try
					{
						var image = await GenerateAndSaveFinalImageAsync(card, whiteImage, cancellationToken);
						try
						{
							cancellationToken.ThrowIfCancellationRequested();
							await GenerateAndSaveFinalImageThumbnailAsync(card, image, cancellationToken);
						}
						finally
						{
							// The final bitmap is disposed after its thumbnail is made, even if
							// making it throws.
							PhotoEditor.DisposeBitmap(image);
						}
						cancellationToken.ThrowIfCancellationRequested();
					}
					catch (ImageGenerationFileSizeException ex)
					{
						// A file-size failure is reported with its properties, stops the timer and
						// propagates.
						Crashes.TrackError(ex, ex.GetProperties());
						_fakeUploadTimer?.Dispose();
						_fakeUploadTimer = null;
						throw;
					}
					catch (OperationCanceledException)
					{
						// Caught ahead of the general handlers so cancellation reaches the caller
						// instead of being treated as an error.
						throw;
					}
					catch (IOException ex)
					{
						// Other failures go to the shared exceptions handler, then the view
						// model's cancel command runs and the method returns without uploading.
						await ExceptionsHandler.HandleAsync(ex);
						ViewModel.UploadCancelledClickCommand.Execute().Subscribe();
						return;
					}
					catch (Exception ex)
					{
						await ExceptionsHandler.HandleAsync(ex);
						ViewModel.UploadCancelledClickCommand.Execute().Subscribe();
						return;
					}
				}
			}

			// Reached only when every card was loaded and rendered.
			await UploadCardAsync(cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();
		}

		/// <summary>
		/// Sends all cards in Cards at once; on success, progress jumps to 1 and the delegate gets
		/// the returned URL string and the card ids. Only request, photo-upload and missing-video
		/// errors are handled here. The finally stops the timer however the method ends.
		/// </summary>
		private async System.Threading.Tasks.Task UploadCardAsync(CancellationToken cancellationToken)
		{
			try
			{
				string urlString;
				try
				{
					urlString = await UploadService.UploadCardsAsync(Cards, cancellationToken);

					DispatcherHelper.CheckBeginInvokeOnUI(() => { ViewModel.Progress = 1; });

					// Ids are taken now, before the UI callback runs, so the callback reports this
					// run's cards.
					var cardsIds = Cards.Select(c => c.Id).ToList();
					DispatcherHelper.CheckBeginInvokeOnUI(() => { Delegate.SendOnUploadFinished(urlString, cardsIds); });
				}
				catch (Exception ex) when
					(ex is RequestFailedException || ex is PhotoUploadException || ex is VideoFileNotFoundException)
				{
					await ExceptionsHandler.HandleAsync(ex);
					ViewModel.UploadCancelledClickCommand.Execute().Subscribe();
				}
				catch (OperationCanceledException)
				{
					throw;
				}
			}
			finally
			{
				_fakeUploadTimer?.Dispose();
				_fakeUploadTimer = null;
			}
		}

		/// <summary>
		/// Builds a fresh editor from the card's deserialized transforms and inserts an aspect-fit
		/// resize to the default final-card size at index 1. It applies the chain to the white base
		/// and has the delegate save the result to the card's final path. The written file's length
		/// is then checked against MinFileSizeInBytes: a 20000-byte file throws, and a 50000-byte
		/// file passes. The caller disposes the returned bitmap.
		/// </summary>
		private async Task<IBitmap> GenerateAndSaveFinalImageAsync(Card card, IImageSource whiteImage,
			CancellationToken cancellationToken)
		{
			var transforms = card.Photo.Transforms;

			var allTransforms = TransformSerializer.Deserialize(transforms);

			var photoEditor = PhotoEditor.GetNewInstance(allTransforms);

			var size = CardRatio.GetDefaultSizeForFinalCard();
			photoEditor.InsertTransformAt(
				new ResizeTransform((int)size.Width, (int)size.Height, ScaleMode.AspectFit)
				, 1);

			var finalImage = photoEditor.ApplyTransformsOnImage(whiteImage);
			cancellationToken.ThrowIfCancellationRequested();
			var finalImagePath = await CardFolderService.GetFinalFilePathForCardAsync(card.Id, cancellationToken);
			await Delegate.SaveFinalImageAsync(finalImage, finalImagePath);
			cancellationToken.ThrowIfCancellationRequested();
			var actualSize = new FileInfo(finalImagePath).Length;
			if (actualSize <= MinFileSizeInBytes)
			{
				throw new ImageGenerationFileSizeException(actualSize, card);
			}

			return finalImage;
		}

		/// <summary>
		/// The thumbnail is a resize of the already rendered final bitmap rather than a second pass
		/// over the transforms; it is disposed once the delegate has saved it.
		/// </summary>
		private async Task GenerateAndSaveFinalImageThumbnailAsync(Card card, IBitmap image,
			CancellationToken cancellationToken)
		{
			var thumbnailPath =
				await CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
			var thumbTransform = new ResizeTransform(Delegate.GetThumbnailSize(), ScaleMode.AspectFit);
			var thumb = thumbTransform.PerformTransformOnImage(image, PhotoEditor);
			cancellationToken.ThrowIfCancellationRequested();
			await Delegate.SaveFinalImageThumbnailAsync(thumb, thumbnailPath);
			PhotoEditor.DisposeBitmap(thumb);
		}

		/// <summary>
		/// Cancels running work through the given source, stops the simulated progress, tells the
		/// delegate and logs the cancellation; a null source only skips the cancel.
		/// </summary>
		public void OnUploadCancelled(System.Threading.CancellationTokenSource cancellationTokenSource)
		{
			cancellationTokenSource?.Cancel();
			_fakeUploadTimer?.Dispose();
			_fakeUploadTimer = null;

			Delegate?.SendOnUploadCancelled();
			
			PostcardAnalyticsEventService.LogUploadCanceled();
		}

		/// <summary>
		/// Entry point for the view model; unlike StartUploadAsync, it skips the connectivity
		/// check.
		/// </summary>
		public Task OnPrepareUploadAsync(CancellationToken cancellationToken)
		{
			return PrepareUploadAsync(cancellationToken);
		}

		#endregion
	}
}
