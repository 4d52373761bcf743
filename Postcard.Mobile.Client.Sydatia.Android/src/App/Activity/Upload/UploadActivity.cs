/*
 * Shows the upload screen while the cross controller builds and sends the cards, and acts as that
 * controller's delegate. It supplies the card ids, a photo editor, a white canvas of the final
 * card size, the thumbnail size and the writing of each image to its path. The controller's
 * outcomes come back through the SendOn… and connection methods, and each one opens the next
 * screen or closes this one. The view model's message and progress are bound while the activity is
 * active, and OnCreate starts the upload at most once per view model.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using ReactiveMarbles.ObservableEvents;
using System.Reactive.Disposables.Fluent;
using Color = Android.Graphics.Color;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload
{
    // The cards' final images made and sent to the server, the progress shown; the server's payment page follows.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UploadActivity : ToolbarActivity<UploadViewModel, UploadLocalizedModel, UploadCrossController>, IUploadCrossControllerDelegate
    {
        /// <summary>
        /// Created with the activity. Its token goes to the upload, and a click on cancel hands
        /// this same source to the view model's cancel command.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        TextView Message { get; set; }
        ProgressBar Progress { get; set; }
        Button CancelButton { get; set; }

        private ICardRatio CardRatio => ServiceLocator.Current.GetService<ICardRatio>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before the upload is started below, so the controller has this activity as its
            // delegate from the start.
            Controller.Delegate = this;

            SetContentView(Resource.Layout.activity_upload);
            Message = FindViewById<TextView>(Resource.Id.upload_message);
            Progress = FindViewById<ProgressBar>(Resource.Id.upload_progress);
            CancelButton = FindViewById<Button>(Resource.Id.upload_cancel);
            SupportActionBar.Title = LocalizeModel.Title;
            CancelButton.Text = LocalizeModel.Cancel;

            this.WhenActivated(disposeBag =>
            {
                this.OneWayBind(ViewModel, vm => vm.UploadMessage, a => a.Message.Text).DisposeWith(disposeBag);
                // The view model's progress is a fraction scaled to the bar. For example, 0.425
                // becomes 42, because the cast drops the remainder.
                this.OneWayBind(ViewModel, vm => vm.Progress, a => a.Progress.Progress, progress => (int)(progress * 100)).DisposeWith(disposeBag);
                CancelButton.Events().Click.Select(_ => _cancellationTokenSource).InvokeCommand(ViewModel.UploadCancelledClickCommand).DisposeWith(disposeBag);
            });

            // A new OnCreate over a view model whose upload has already started, such as a rebuilt
            // activity, does not start a second upload.
            if (!ViewModel.UploadStarted)
            {
                // Not awaited, so OnCreate returns at once and the results arrive through the
                // delegate methods. SafeFireAndForget keeps an exception from surfacing here.
                Controller.StartUploadAsync(_cancellationTokenSource.Token).SafeFireAndForget();
            }
        }

        public IPhotoEditor GetPhotoEditor() => new PhotoEditor();

        public List<int> SendOnPrepareUpload() => ViewModel.CardIds;

        public void SendOnUploadStarted() => Progress.Progress = 0;

        public void SendOnUploadFinished(string redirectUri, List<int> cardIds)
        {
            // The payment page gets the server's address and the card ids. Finish then takes the
            // upload screen off the back stack.
            ApplicationNavigationService.OpenWebview(this, new WebviewViewModel { Url = redirectUri, CardIds = cardIds });
            Finish();
        }

        public void SendOnNeedLogin()
        {
            ApplicationNavigationService.OpenSignInWelcome(this);
            Finish();
        }

        public void SendOnUploadCancelled() => Finish();

        // The final card is drawn on a white card of its final size.
        public IImageSource GetDrawerImageSource()
        {
            var size = CardRatio.GetDefaultSizeForFinalCard();
            // Sizes are truncated to whole pixels, so 1748.9 × 1240.3 gives a 1748 × 1240 bitmap.
            return global::Android.Graphics.Bitmaps.WithColor(new Size((int)size.Width, (int)size.Height), Color.White).ToImageSource();
        }

        /// <summary>
        /// Size.Round rounds to the nearest pixel instead, so 299.6 becomes 300.
        /// </summary>
        public Size GetThumbnailSize() => Size.Round(CardRatio.GetDefaultSizeForThumbnailCard());

        public Task SaveFinalImageAsync(IBitmap finalImage, string path) => finalImage.CompressAsync(path);

        public Task SaveFinalImageThumbnailAsync(IBitmap thumbnailImage, string path) => thumbnailImage.CompressAsync(path);

        /// <summary>
        /// Nothing is done when the controller checks for a connection; only a missing connection
        /// is acted on.
        /// </summary>
        public void OnCheckForInternet()
        {
        }

        public void OnNoInternetConnection()
        {
            Toast.MakeText(this, L.alert_no_connection_message, ToastLength.Short).Show();
            Finish();
        }
    }
}
