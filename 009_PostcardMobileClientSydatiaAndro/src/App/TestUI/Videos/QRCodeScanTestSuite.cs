using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Video;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Core.ViewModels.QRCode;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Videos;

public class QRCodeScanTestSuite : UITestSuiteActivity<QRCodeScanActivity, QrCodeScanViewModel>
{
    public QRCodeScanTestSuite()
    {
        Name = "QRCodeScan";
        Add("Base",() => new QrCodeScanViewModel());
    }
}
