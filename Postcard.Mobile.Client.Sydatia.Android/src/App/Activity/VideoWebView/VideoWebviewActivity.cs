using Android.Webkit;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView
{
    // A card's video, its page (the address of its QR code or of its app link) shown in a web view.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class VideoWebviewActivity : ToolbarActivity
    {
        public const string VideoUrlExtra = "videoUrl";

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_video_webview);
            SupportActionBar.Title = L.settings_video;
            var webView = FindViewById<WebView>(Resource.Id.webview);
            webView.SetWebViewClient(new WebViewClient());
            webView.LoadUrl(Intent.GetStringExtra(VideoUrlExtra));
        }
    }
}
