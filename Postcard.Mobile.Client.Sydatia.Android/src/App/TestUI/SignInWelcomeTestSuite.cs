/*
 * Registers one "Base" case that opens the sign-in welcome activity with a default
 * SignInWelcomeViewModel from each call of the factory.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.SignIn;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI;

public class SignInWelcomeTestSuite : UITestSuiteActivity<SignInWelcomeActivity, SignInWelcomeViewModel>
{
    public SignInWelcomeTestSuite()
    {
        Name = "SignInWelcome";
        Add("Base",() => new SignInWelcomeViewModel());
    }
}
