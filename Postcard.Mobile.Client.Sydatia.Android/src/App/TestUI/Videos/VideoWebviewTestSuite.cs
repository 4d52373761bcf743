/*
 * Registers one "Base" case that opens the video webview activity with a default
 * QrCodeScanViewModel, the model type named in the suite's generic arguments, under the name
 * "ViewWebview".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Videos;

public class VideoWebviewTestSuite : UITestSuiteActivity<VideoWebviewActivity, QrCodeScanViewModel>
{
    public VideoWebviewTestSuite()
    {
        Name = "ViewWebview";
        Add("Base",() => new QrCodeScanViewModel());
    }
}
