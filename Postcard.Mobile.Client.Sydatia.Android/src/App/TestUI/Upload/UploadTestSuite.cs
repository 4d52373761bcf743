/*
 * Registers one "Base" case that opens the upload activity with a new default UploadViewModel from
 * each factory call, under the name "Upload".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Upload;

public class UploadTestSuite : UITestSuiteActivity<UploadActivity, UploadViewModel>
{
    public UploadTestSuite()
    {
        Name = "Upload";
        Add("Base",() => new UploadViewModel());
    }
}
