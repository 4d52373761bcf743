/*
 * Registers one "Empty" case that opens the message picker activity with a
 * PostcardMessageViewModel left at its defaults, under the suite name "Message Picker".
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Picker.Message;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Postcard;

public class PostcardMessagePickerTestSuite : UITestSuiteActivity<MessagePickerActivity, PostcardMessageViewModel>
{
    public PostcardMessagePickerTestSuite()
    {
        Name = "Message Picker";
        Add("Empty", () => new PostcardMessageViewModel());
    }
}
