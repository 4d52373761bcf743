/*
 * Lets the user take a photo with the camera picker and reads a QR code from it with ZXing. The
 * picker is created lazily and receives activity results through OnActivityResult. Its Picked
 * event passes the saved picture's path to Scan, which decodes the pixels and hands the code's
 * text, or the path on failure, to the cross controller. The controller answers by opening a video
 * webview or by setting the error text. The scan button follows the view model's camera
 * permission, which is checked once on creation.
 */
using Android.Graphics;
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.QRCode;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Video;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.QRCodeScan;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;
using ReactiveMarbles.ObservableEvents;
using System.Reactive.Disposables.Fluent;
using ZXing;
using ZXing.Common;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode
{
    // The QR code of a card, read from the camera's picture of it: a code of the video site opens its video.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class QRCodeScanActivity : ToolbarActivity<QrCodeScanViewModel, QRCodeScanLocalizedModel, QRCodeScanCrossController>, IQRCodeScanDelegateCrossController
    {
        TextView Help { get; set; }
        TextView Tuto { get; set; }
        TextView Error { get; set; }
        Button ScanButton { get; set; }

        PhotoCameraPicker _cameraPicker;
        /// <summary>
        /// Created on first use. OnCreate touches it to subscribe Picked, so it exists before any
        /// activity result arrives.
        /// </summary>
        PhotoCameraPicker CameraPicker => _cameraPicker ??= new PhotoCameraPicker((ActivityComponentWrapper)this);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Controller.Delegate = this;

            SetContentView(Resource.Layout.activity_qrcode_scan);
            Help = FindViewById<TextView>(Resource.Id.qrcode_help);
            Tuto = FindViewById<TextView>(Resource.Id.qrcode_tuto);
            Error = FindViewById<TextView>(Resource.Id.qrcode_error);
            ScanButton = FindViewById<Button>(Resource.Id.qrcode_scan);
            SupportActionBar.Title = LocalizeModel.Title;
            Help.Text = LocalizeModel.Help;
            Tuto.Text = LocalizeModel.Tuto;
            ScanButton.Text = LocalizeModel.Title;
            // Subscribed once per creation, outside WhenActivated, so it holds for the activity's
            // whole lifetime.
            CameraPicker.Picked += (sender, e) => Scan(e.Data.Path);

            this.WhenActivated(disposeBag =>
            {
                this.OneWayBind(ViewModel, vm => vm.ShowTuto, a => a.Tuto.Visibility, show => show ? ViewStates.Visible : ViewStates.Gone).DisposeWith(disposeBag);
                // The button stays disabled until the view model reports the camera permission.
                this.OneWayBind(ViewModel, vm => vm.HasCameraPermission, a => a.ScanButton.Enabled).DisposeWith(disposeBag);
                Help.Events().Click.ToUnit().InvokeCommand(ViewModel.HelpClickCommand).DisposeWith(disposeBag);
                // Every capture is written to the same qrcode.jpg path in the cache directory.
                ScanButton.Events().Click.Subscribe(_ => CameraPicker.Pick(global::Android.Net.Uri.FromFile(new Java.IO.File(System.IO.Path.Combine(CacheDir.AbsolutePath, "qrcode.jpg"))))).DisposeWith(disposeBag);
            });

            // Runs once per OnCreate, after the bindings are declared.
            ViewModel.CheckPermissionCommand.Execute().Subscribe();
        }

        protected override void OnActivityResult(int requestCode, [global::Android.Runtime.GeneratedEnum] global::Android.App.Result resultCode, Intent data)
        {
            // The picker returns true for the results it handles; every other result goes to the
            // base class.
            if (!CameraPicker.OnActivityResult(requestCode, resultCode, data))
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        // The picture's QR code, decoded from its colours.
        void Scan(string path)
        {
            // The bitmap is disposed when Scan returns.
            using var bitmap = BitmapFactory.DecodeFile(path);
            // One ARGB int per pixel, so a 1000×800 picture gives 800,000 ints.
            var colours = new int[bitmap.Width * bitmap.Height];
            bitmap.GetPixels(colours, 0, bitmap.Width, 0, 0, bitmap.Width, bitmap.Height);
            // Four bytes per pixel. On a little-endian device an ARGB int's bytes come out as B,
            // G, R, A, which is why the source below reads them as BGRA32.
            var bytes = new byte[colours.Length * 4];
            Buffer.BlockCopy(colours, 0, bytes, 0, bytes.Length);
            // Only QR codes are searched for. TryHarder spends more time for a better chance on a
            // difficult picture.
            var reader = new BarcodeReaderGeneric { Options = new DecodingOptions { PossibleFormats = new[] { BarcodeFormat.QR_CODE }, TryHarder = true } };
            var result = reader.Decode(new RGBLuminanceSource(bytes, bitmap.Width, bitmap.Height, RGBLuminanceSource.BitmapFormat.BGRA32));
            if (result != null)
            {
                Controller.QRCodeScanResultFound(result.Text);
            }
            else
            {
                // On failure the controller receives the picture's path, not a message.
                Controller.QRCodeScanResultError(path);
            }
        }

        public void OpenVideo(string url) => ApplicationNavigationService.OpenVideoWebview(this, url);

        public void ScanError(string error) => Error.Text = error;
    }
}
