/*
 * Implements the app's navigation service without opening any screen: each Open method shows a
 * short toast naming the target. The context is used only to build that toast. View models, flags
 * and other arguments are not read, except in OpenDialogNotificationBirthday, which puts its view
 * model on the dialog fragment it returns without showing it. Because nothing is started, the
 * caller stays on its current screen and the toast is the only visible sign of the navigation
 * request.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Card;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.TabBar;
using AndroidContext = Android.Content.Context;

using Postcard.Mobile.Client.Sydatia.Android.App.Navigation;

namespace Postcard.Mobile.Client.Sydatia.Android.App;

public class TestUIApplicationNavigationService : IApplicationNavigationService
{   
    public void OpenConsents(AndroidContext context, Core.ViewModels.Consents.ConsentsViewModel viewModel)
    {
        // The toast text is the only effect of the call; no activity is started.
        MakeToast(context, "Open consents");
    }
    
    /// <summary>
    /// activityFlags defaults to no flags and is never read, so any value behaves the same.
    /// </summary>
    public void OpenSplash(AndroidContext context, SplashInfosViewModel viewModel, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Open Splash");
    }
    
    public void OpenStartup(AndroidContext context, StartUpViewModel viewModel, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Open Startup");
    }

    /// <summary>
    /// viewModel may be null; since it is never read, a null model behaves like any other.
    /// </summary>
    public void OpenHome(AndroidContext context, HomeViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Home");
    }

    /// <summary>
    /// supportFragmentManager is not used, so the caller gets the dialog back without it being
    /// shown; a null viewModel is passed through unchanged.
    /// </summary>
    public NotificationBirthdayDialogFragment OpenDialogNotificationBirthday(AndroidContext context, AndroidX.Fragment.App.FragmentManager supportFragmentManager, NotificationBirthdayViewModel viewModel = null)
    {
        MakeToast(context, "NotificationBirthday");
        return new NotificationBirthdayDialogFragment { ViewModel = viewModel };
    }

    public void OpenCardChoice(AndroidContext context, CardChoiceViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "CardChoice");
    }

    public void OpenQRCodeScan(AndroidContext context, QrCodeScanViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "QRCodeScan");
    }

    /// <summary>
    /// videoUrl is ignored, so the toast reads "OpenVideoWebview" whatever address is passed.
    /// </summary>
    public void OpenVideoWebview(AndroidContext context, string videoUrl = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenVideoWebview");
    }

    /// <summary>
    /// Both the view model and queryParameter are ignored; the toast is "Credits" in every case.
    /// </summary>
    public void OpenCredits(AndroidContext context, CreditsViewModel viewModel = null, string queryParameter = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Credits");
    }

    public void OpenCreditsTransfer(AndroidContext context, CreditsTransferViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "CreditsTransfer");
    }

    public void OpenHistory(AndroidContext context, CardsHistoryViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "History");
    }

    /// <summary>
    /// This label contains spaces, "Open Ready To Send", unlike most labels here.
    /// </summary>
    public void OpenReadyToSend(AndroidContext context, ReadyToSendViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Open Ready To Send");
    }
    
    public void OpenSettings(AndroidContext context, SettingsViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Settings");
    }

    /// <summary>
    /// Takes a SingleSignOnViewModel, yet the toast says "SignInWelcome".
    /// </summary>
    public void OpenSignInWelcome(AndroidContext context, SingleSignOnViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "SignInWelcome");
    }

    public void OpenAccount(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account.AccountViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "Account");
    }

    public void OpenEditAccount(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account.EditAccountViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "EditAccount");
    }

    public void OpenReturnAddress(AndroidContext context, ReturnAddressViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "ReturnAddress");
    }

    /// <summary>
    /// The label keeps the method's own wording, "OpenRecoveryPassword", so it is easy to match a
    /// toast to this call.
    /// </summary>
    public void OpenRecoveryPassword(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.PasswordRecovery.PasswordRecoveryViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenRecoveryPassword");
    }

    /// <summary>
    /// The toast label "NewSendVideoCard" differs from the method name, so search for that text
    /// when matching toasts to calls.
    /// </summary>
    public void OpenSendCard(AndroidContext context, ParametersModel parametersModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "NewSendVideoCard");
    }

    public void OpenWebview(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview.WebviewViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenWebview");
    }

    public void OpenUpload(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload.UploadViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenUpload");
    }

    public void OpenEndUpload(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload.EndUploadViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenEndUpload");
    }

    public void OpenRecipientList(AndroidContext context, global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients.RecipientListViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenRecipientList");
    }

    /// <summary>
    /// Shows "OpenRecipientAddress" rather than the method's own name.
    /// </summary>
    public void OpenContactAddress(AndroidContext context, Core.ViewModels.Contact.CreateOrEditContactViewModel viewModel = null, ActivityFlags activityFlags = default)
    {
        MakeToast(context, "OpenRecipientAddress");
    }

    /// <summary>
    /// Every Open method goes through here; MakeText only builds the toast, and Show is what puts
    /// it on screen for the short duration.
    /// </summary>
    private static void MakeToast(AndroidContext context, string text)
    {
        Toast.MakeText(context, text, ToastLength.Short).Show();
    }
}
