/*
 * A "Video" folder with two entries, the QR code scan suite and then the video webview suite, each
 * registered by type.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Videos;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class VideoTestSuiteFolder : UITestSuiteFolder
{
    public VideoTestSuiteFolder()
    {
        Name = "Video";
        TestSuites = new AllTestsSuite()
            .Add(typeof(QRCodeScanTestSuite), "QRCodeScanner")
            .Add(typeof(VideoWebviewTestSuite), "VideoWebview");
    }
}
