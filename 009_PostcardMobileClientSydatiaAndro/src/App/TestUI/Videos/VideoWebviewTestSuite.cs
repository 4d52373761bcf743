using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Video;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Core.ViewModels.QRCode;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Videos;

public class VideoWebviewTestSuite : UITestSuiteActivity<VideoWebviewActivity, QrCodeScanViewModel>
{
    public VideoWebviewTestSuite()
    {
        Name = "ViewWebview";
        Add("Base",() => new QrCodeScanViewModel());
    }
}
