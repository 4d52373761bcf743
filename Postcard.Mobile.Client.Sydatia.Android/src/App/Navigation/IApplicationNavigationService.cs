/*
 * Declares one method for each screen the app can open. Every method takes the context to start
 * from. Most also take an optional view model or parameters and intent flags, and callers may
 * leave both out. UploadActivity and WebviewActivity call it with themselves as the context and
 * finish right after.
 */
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Address.Validation;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Android.OS;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Startup;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Navigation;

/// <summary>
/// WebviewActivity resolves this service from the service locator on each access.
/// </summary>
public interface IApplicationNavigationService
{
    /// <summary>
    /// The only opener without an ActivityFlags parameter.
    /// </summary>
    void OpenConsents(Context context, ConsentsViewModel? viewModel = null);
    void OpenSplash(Context context, SplashInfosViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenStartup(Context context, StartUpViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenHome(Context context, HomeViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenQRCodeScan(Context context, QrCodeScanViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// Takes a bare address rather than a view model. VideoWebviewActivity loads the address found
    /// in its videoUrl extra.
    /// </summary>
    void OpenVideoWebview(Context context, string? videoUrl = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// Besides the view model, takes an optional query parameter string.
    /// </summary>
    void OpenCredits(Context context, CreditsViewModel? viewModel = null, string? queryParameter = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenCreditsTransfer(Context context, CreditsTransferViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// Some view model types are written with their namespaces, because the usings above do not
    /// import them.
    /// </summary>
    void OpenHistory(Context context, Core.ViewModels.History.CardsHistoryViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenReadyToSend(Context context, Core.ViewModels.History.ReadyToSendViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenSettings(Context context, Core.ViewModels.Settings.SettingsViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// UploadActivity calls this with the context alone when its controller reports that a login is
    /// needed.
    /// </summary>
    void OpenSignInWelcome(Context context, SingleSignOnViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenAccount(Context context, AccountViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenEditAccount(Context context, EditAccountViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenReturnAddress(Context context, Core.ViewModels.ReturnAddress.ReturnAddressViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// Takes a ParametersModel rather than a view model.
    /// </summary>
    void OpenSendCard(Context context, ParametersModel? parametersModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// UploadActivity passes the payment address and the card ids here.
    /// </summary>
    void OpenWebview(Context context, WebviewViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// The only method whose flags default to SingleTop. With that flag, when an upload screen is
    /// already at the top of its task, Android delivers the intent to it instead of starting
    /// another.
    /// </summary>
    void OpenUpload(Context context, UploadViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.SingleTop);
    /// <summary>
    /// WebviewActivity passes the payment state, the credits, the order and phone details and its
    /// own card ids.
    /// </summary>
    void OpenEndUpload(Context context, EndUploadViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    void OpenContactAddress(Context context, CreateOrEditContactViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None);
    /// <summary>
    /// Unlike the activity openers, which return nothing, this takes a fragment manager and returns
    /// the NotificationBirthdayDialogFragment to the caller.
    /// </summary>
    NotificationBirthdayDialogFragment OpenDialogNotificationBirthday(
        Context context,
        AndroidX.Fragment.App.FragmentManager supportFragmentManager,
        NotificationBirthdayViewModel? viewModel = null);
}
