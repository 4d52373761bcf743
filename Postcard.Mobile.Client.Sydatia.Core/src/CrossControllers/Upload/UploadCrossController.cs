/*
 * Uploads a batch of cards chosen by the platform delegate. It checks connectivity and login, runs
 * a timer-driven simulated progress bar, and renders each card's final image and thumbnail to
 * files. It then sends the cards through the upload service and reports the returned URL.
 * PrepareUploadAsync fills the Cards list that UploadCardAsync sends. _fakeUploadTimer is started
 * there and disposed on completion, on a file-size failure, or on cancellation. OnUploadCancelled
 * cancels the caller's token source, which the rendering and upload steps observe.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Postcard.Mobile.Data.Entities;
using System.Collections.Generic;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Handler;
using Quaritro.Xamarin.PhotoEditor.Interfaces;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Upload
{
  public class UploadCrossController : BaseCrossController<UploadViewModel>, IUploadViewModelDelegate
  {
    /// <summary>
    /// Final image files whose length on disk is at or below this many bytes are rejected with
    /// ImageGenerationFileSizeException.
    /// </summary>
    private const int MinFileSizeInBytes = 38000;
    /// <summary>
    /// Drives the simulated progress; null when no upload is in progress.
    /// </summary>
    private System.Threading.Timer _fakeUploadTimer;
    private WeakReference<IUploadCrossControllerDelegate> _weakDelegate;
    /// <summary>
    /// Backing field for PhotoEditor, filled on first read.
    /// </summary>
    private IPhotoEditor _photoEditor;

    private UploadLocalizedModel LocalizedModel { get; }

    private IUploadService UploadService { get; }

    private ICardService CardService { get; }

    private ILoginService LoginService { get; }

    private IDispatcherHelper DispatcherHelper { get; }

    private IConnectivityService ConnectivityService { get; }

    private IExceptionsInteractionHandler ExceptionsHandler { get; }

    private ICardFolderService CardFolderService { get; }

    private ICrashTrackerService Crashes { get; }

    private Interfaces.ICardRatio CardRatio { get; }

    /// <summary>
    /// The cards of the current batch; cleared at the start of each prepare and read by
    /// UploadCardAsync.
    /// </summary>
    private List<Card> Cards { get; set; }

    private readonly Lazy<JsonTransformSerializer> _transformSerializer = new Lazy<JsonTransformSerializer>();

    private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

    private IPostcardAnalyticsEventService PostcardAnalyticsEventService { get; }

    public IUploadCrossControllerDelegate Delegate
    {
      get
      {
        IUploadCrossControllerDelegate target = null;
        _weakDelegate?.TryGetTarget(out target);
        return target;
      }
      set => _weakDelegate = new WeakReference<IUploadCrossControllerDelegate>(value);
    }

    public IPhotoEditor PhotoEditor
    {
      // Obtained once from the delegate and cached. If no delegate is attached the value stays
      // null and is requested again on the next read.
      get => _photoEditor ?? (_photoEditor = Delegate?.GetPhotoEditor());
    }

    public override UploadViewModel ViewModel
    {
      get => base.ViewModel;
      // Assigning null only detaches the old view model; base.ViewModel keeps its previous
      // instance.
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

    public UploadCrossController(
      IUploadService uploadService,
      ICardService cardService,
      ILoginService loginService,
      IDispatcherHelper dispatcherHelper,
      IConnectivityService connectivityService,
      IExceptionsInteractionHandler exceptionsHandler,
      ICardFolderService cardFolderService,
      IPostcardAnalyticsEventService mPAnalyticsEventService,
      Interfaces.ICardRatio cardRatio,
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
      Cards = new List<Card>();
      LocalizedModel = localizedModel;
      Crashes = crashes;
      PostcardAnalyticsEventService = mPAnalyticsEventService;
      CardRatio = cardRatio;
    }

    /// <summary>
    /// OnCheckForInternet is posted whatever the result. Without connectivity the delegate is told
    /// and no upload is prepared.
    /// </summary>
    public async Task StartUploadAsync(System.Threading.CancellationToken cancellationToken)
    {
      bool result = ConnectivityService.CheckConnectivity();
      DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.OnCheckForInternet());
      if (result)
      {
        cancellationToken.ThrowIfCancellationRequested();
        await PrepareUploadAsync(cancellationToken);
      }
      else
        DispatcherHelper.CheckBeginInvokeOnUI(Delegate.OnNoInternetConnection);
    }

    private async Task PrepareUploadAsync(CancellationToken cancellationToken)
    {
      // The card ids are taken from the delegate before the login check. Cards is emptied so a
      // retried upload does not resend an earlier batch.
      List<int> cardIds = Delegate.SendOnPrepareUpload();
      Cards.Clear();
      bool flag = await LoginService.IsLoggedInAsync(cancellationToken);
      cancellationToken.ThrowIfCancellationRequested();
      if (!flag)
      {
        DispatcherHelper.CheckBeginInvokeOnUI(Delegate.SendOnNeedLogin);
        return;
      }
      // The timer fires immediately and then every 200 ms. Each tick adds 0.01 to progress, capped
      // at 0.95, so the bar reaches the cap after about 95 ticks (about 19 s). time grows by 0.2
      // per tick, so the sending message changes to the patience message after 75 ticks (15 s) and
      // to the finalize message after 150 ticks (30 s).
      float progress = 0.0f;
      float max = 0.95f;
      float time = 0.0f;
      _fakeUploadTimer = new System.Threading.Timer(state =>
      {
        string message;
        progress += 0.01f;
        float progressValue = Math.Min(progress, max);
        if (time < 15f)
          message = LocalizedModel.SendingMessage;
        else if (time < 30f)
          message = LocalizedModel.PatienceMessage;
        else
          message = LocalizedModel.FinalizeMessage;

        DispatcherHelper.CheckBeginInvokeOnUI(() =>
        {
          ViewModel.Progress = progressValue;
          ViewModel.UploadMessage = message;
        });
        time += 0.2f;
      }, null, 0, 200);
      DispatcherHelper.CheckBeginInvokeOnUI(() =>
      {
        Delegate.SendOnUploadStarted();
        ViewModel.UploadStarted = true;
      });
      // One drawer image source serves every card in the batch and is disposed after the loop.
      using (var whiteImage = Delegate.GetDrawerImageSource())
      {
        foreach (var cardId in cardIds)
        {
          Card card = await CardService.FirstOrDefaultAsync(cardId, cancellationToken);
          cancellationToken.ThrowIfCancellationRequested();
          Cards.Add(card);
          try
          {
            // The thumbnail is derived from the final bitmap, which is then released.
            Quaritro.Image.Transformations.Maui.Foundations.Transformations.IBitmap finalImage = await GenerateAndSaveFinalImageAsync(card, whiteImage, cancellationToken);
            cancellationToken.ThrowIfCancellationRequested();
            await GenerateAndSaveFinalImageThumbnailAsync(card, finalImage, cancellationToken);
            PhotoEditor.DisposeBitmap(finalImage);
            cancellationToken.ThrowIfCancellationRequested();
          }
          catch (ImageGenerationFileSizeException ex)
          {
            // A too-small final image stops the progress timer, is reported with its properties,
            // and is rethrown to the caller.
            Crashes.TrackError(ex, ex.GetProperties());
            _fakeUploadTimer?.Dispose();
            _fakeUploadTimer = null;
            throw;
          }
          catch(IOException ioEx)
          {
            // I/O failures and other unexpected errors go to the exceptions handler, trigger the
            // view model's cancel command, and end the upload without sending anything.
            await ExceptionsHandler.HandleAsync(ioEx);
            ViewModel.UploadCancelledClickCommand.Execute().Subscribe();
            return;
          }
          catch (OperationCanceledException)
          {
            throw;
          }
          catch (Exception ex)
          {
            await ExceptionsHandler.HandleAsync(ex);
            ViewModel.UploadCancelledClickCommand.Execute().Subscribe();
            return;
          }
        }
      }
      // Reached only after every card in the batch rendered and saved successfully.
      await UploadCardAsync(cancellationToken);
      cancellationToken.ThrowIfCancellationRequested();
    }

    /// <summary>
    /// Sends the whole Cards list. On success the progress is set to 1 and the URL and card ids go
    /// to the delegate. The three listed request, photo and video failures are handled and trigger
    /// the cancel command. Other exceptions propagate, and the finally stops the timer in every
    /// case.
    /// </summary>
    private async Task UploadCardAsync(CancellationToken cancellationToken)
    {
      try
      {
        string urlString;
        try
        {
          urlString = await UploadService.UploadCardsAsync(Cards, cancellationToken);
          DispatcherHelper.CheckBeginInvokeOnUI(() => ViewModel.Progress = 1f);
          List<int> cardsIds = Cards.Select(c => c.Id).ToList();
          DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate.SendOnUploadFinished(urlString, cardsIds));
        }
        catch (Exception ex) when (ex is global::Postcard.Mobile.Api.Client.Exceptions.RequestFailedException ||
                                   ex is global::Postcard.Mobile.Client.Sydatia.Core.Handler.PhotoUploadException ||
                                   ex is global::Postcard.Mobile.Client.Sydatia.Core.Handler.VideoFileNotFoundException)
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
    /// Builds a fresh editor from the card's stored transforms and adds a resize to the card
    /// ratio's default final size. The size is truncated to whole pixels, so 1800.7 becomes 1800,
    /// and the resize goes in at index 1. The transforms are applied to the white image, the
    /// delegate saves the result, and the file's size is checked. The caller must dispose the
    /// returned bitmap.
    /// </summary>
    private async Task<Quaritro.Image.Transformations.Maui.Foundations.Transformations.IBitmap> GenerateAndSaveFinalImageAsync(Card card, IImageSource whiteImage, CancellationToken cancellationToken)
    {
      string transforms = card.Photo.Transforms;
      List<IImageTransform> items = TransformSerializer.Deserialize(transforms);
      IPhotoEditor photoEditor = PhotoEditor.GetNewInstance(items);
      SizeF sizeForFinalCard = CardRatio.GetDefaultSizeForFinalCard();
      photoEditor.InsertTransformAt(new ResizeTransform((int)sizeForFinalCard.Width, (int)sizeForFinalCard.Height), 1);
      var finalImage = photoEditor.ApplyTransformsOnImage(whiteImage);
      cancellationToken.ThrowIfCancellationRequested();
      string finalImagePath = await CardFolderService.GetFinalFilePathForCardAsync(card.Id, cancellationToken);
      await Delegate.SaveFinalImageAsync(finalImage, finalImagePath);
      cancellationToken.ThrowIfCancellationRequested();
      // The length is read from the saved file on disk.
      long length = new FileInfo(finalImagePath).Length;
      if (length <= MinFileSizeInBytes)
        throw new ImageGenerationFileSizeException(length, card);
      return finalImage;
    }

    /// <summary>
    /// Resizes the already rendered final bitmap to the delegate's thumbnail size rather than
    /// re-running the card's transforms. The thumbnail is released after saving.
    /// </summary>
    private async Task GenerateAndSaveFinalImageThumbnailAsync(Card card, Quaritro.Image.Transformations.Maui.Foundations.Transformations.IBitmap image, CancellationToken cancellationToken)
    {
      string thumbnailPath = await CardFolderService.GetThumbnailFilePathForCardAsync(card.Id, cancellationToken);
      var thumb = new ResizeTransform(Delegate.GetThumbnailSize()).PerformTransformOnImage(image, PhotoEditor);
      cancellationToken.ThrowIfCancellationRequested();
      await Delegate.SaveFinalImageThumbnailAsync(thumb, thumbnailPath);
      PhotoEditor.DisposeBitmap(thumb);
    }

    /// <summary>
    /// Cancels the token (a null source is tolerated), stops the progress timer, then notifies the
    /// delegate and logs the cancellation.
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
    /// Starts preparation directly, without the connectivity check that StartUploadAsync performs.
    /// </summary>
    public Task OnPrepareUploadAsync(System.Threading.CancellationToken cancellationToken) => PrepareUploadAsync(cancellationToken);
  }
}
