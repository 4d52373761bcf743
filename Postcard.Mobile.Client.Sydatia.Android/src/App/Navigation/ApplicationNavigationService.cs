/*
 * Starts app screens by building an explicit Intent for the target activity type. The view model
 * is attached as Json.NET text, the caller's flags are applied, and StartActivity is called on the
 * given context. Most public methods are one-line wrappers over the private Open helper.
 * OpenSendCard builds its intent itself because its model is serialized with type names under a
 * different key. OpenDialogNotificationBirthday shows a dialog fragment rather than starting an
 * activity. The service keeps no state, so calls may come in any order.
 */
using Android.Content;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.QRCode;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.SignIn;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Startup;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Consents;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.QRCode;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.ReturnAddress;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.SplashInfos;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Startup;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Navigation;

/// <summary>
/// Opens each screen of the app as an activity; the view model (or parameter model) travels as
/// JSON in the "viewmodel" (or "parametermodel") extra that the activity bases read.
/// </summary>
public class ApplicationNavigationService : IApplicationNavigationService
{
    /// <summary>
    /// Has no flags parameter, so the consents screen always opens with ActivityFlags.None.
    /// </summary>
    public void OpenConsents(Context context, ConsentsViewModel? viewModel = null)
        => Open<ConsentsActivity>(context, viewModel, ActivityFlags.None);

    public void OpenSplash(Context context, SplashInfosViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<SplashActivity>(context, viewModel, activityFlags);

    public void OpenStartup(Context context, StartUpViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<StartUpActivity>(context, viewModel, activityFlags);

    public void OpenHome(Context context, HomeViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<HomeActivity>(context, viewModel, activityFlags);

    public void OpenQRCodeScan(Context context, QrCodeScanViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<QRCodeScanActivity>(context, viewModel, activityFlags);

    /// <summary>
    /// No view model is passed, so there is no "viewmodel" extra; the URL extra is set even when
    /// videoUrl is null.
    /// </summary>
    public void OpenVideoWebview(Context context, string? videoUrl = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<VideoWebviewActivity>(context, null, activityFlags, intent => intent.PutExtra(VideoWebviewActivity.VideoUrlExtra, videoUrl));

    /// <summary>
    /// The query parameter extra is written by the extras callback before the "viewmodel" extra, so
    /// both can travel together.
    /// </summary>
    public void OpenCredits(Context context, CreditsViewModel? viewModel = null, string? queryParameter = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<CreditsActivity>(context, viewModel, activityFlags, intent => intent.PutExtra(CreditsActivity.QueryParameterExtra, queryParameter));

    public void OpenCreditsTransfer(Context context, CreditsTransferViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<CreditsTransferActivity>(context, viewModel, activityFlags);

    public void OpenHistory(Context context, CardsHistoryViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<HistoryActivity>(context, viewModel, activityFlags);

    public void OpenReadyToSend(Context context, ReadyToSendViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<ReadyToSendActivity>(context, viewModel, activityFlags);

    public void OpenSettings(Context context, SettingsViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<SettingsActivity>(context, viewModel, activityFlags);

    public void OpenSignInWelcome(Context context, SingleSignOnViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<SignInWelcomeActivity>(context, viewModel, activityFlags);

    public void OpenAccount(Context context, AccountViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<AccountActivity>(context, viewModel, activityFlags);

    public void OpenEditAccount(Context context, EditAccountViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<EditAccountActivity>(context, viewModel, activityFlags);

    public void OpenReturnAddress(Context context, ReturnAddressViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<ReturnAddressActivity>(context, viewModel, activityFlags);

    /// <summary>
    /// Builds its own intent rather than calling Open because the extra key and serializer settings
    /// differ. When parametersModel is null, no extra is added and PostcardActivity starts without
    /// one.
    /// </summary>
    public void OpenSendCard(Context context, ParametersModel? parametersModel = null, ActivityFlags activityFlags = ActivityFlags.None)
    {
        var intent = new Intent(context, typeof(PostcardActivity));
        if (parametersModel != null)
        {
            // The parameter model is abstract: its JSON names its type, which the activity base restores.
            intent.PutExtra("parametermodel", JsonConvert.SerializeObject(parametersModel, typeof(ParametersModel), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }));
        }

        intent.SetFlags(activityFlags);
        context.StartActivity(intent);
    }

    public void OpenWebview(Context context, WebviewViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<WebviewActivity>(context, viewModel, activityFlags);

    /// <summary>
    /// Defaults to SingleTop: if UploadActivity is already on top of the task, Android hands the
    /// intent to that instance instead of creating another.
    /// </summary>
    public void OpenUpload(Context context, UploadViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.SingleTop)
        => Open<UploadActivity>(context, viewModel, activityFlags);

    public void OpenEndUpload(Context context, EndUploadViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<EndUploadActivity>(context, viewModel, activityFlags);

    public void OpenContactAddress(Context context, CreateOrEditContactViewModel? viewModel = null, ActivityFlags activityFlags = ActivityFlags.None)
        => Open<CreateContactAddress>(context, viewModel, activityFlags);

    /// <summary>
    /// Returns the shown dialog so the caller can keep a reference to it.
    /// </summary>
    public NotificationBirthdayDialogFragment OpenDialogNotificationBirthday(
        Context context,
        FragmentManager supportFragmentManager,
        NotificationBirthdayViewModel? viewModel = null)
    {
        // The view model is handed over as an object; it is not serialized to JSON as activity
        // view models are.
        var dialogFragment = new NotificationBirthdayDialogFragment { ViewModel = viewModel };
        // Uses "NotificationBirthdayDialogFragment" as the fragment tag. Show commits a
        // transaction, so the dialog is added after this call returns, not during it.
        dialogFragment.Show(supportFragmentManager, nameof(NotificationBirthdayDialogFragment));
        return dialogFragment;
    }

    /// <summary>
    /// Shared path for most screens. It runs the optional extras callback first, adds "viewmodel"
    /// only when viewModel is not null, sets the flags, and starts the activity. For example,
    /// OpenHome(context) with no model starts HomeActivity with no extras and no flags.
    /// </summary>
    private static void Open<TActivity>(Context context, object? viewModel, ActivityFlags activityFlags, Action<Intent>? extras = null)
    {
        var intent = new Intent(context, typeof(TActivity));
        // A null callback is skipped; a callback that wrote "viewmodel" would be overwritten when
        // a view model is given.
        extras?.Invoke(intent);
        if (viewModel != null)
        {
            // Default settings write no $type, and because the parameter is typed object, the
            // runtime type's properties are serialized.
            intent.PutExtra("viewmodel", JsonConvert.SerializeObject(viewModel));
        }

        // SetFlags replaces any flags already on the intent, so activityFlags is the complete set;
        // None leaves it with no flags.
        intent.SetFlags(activityFlags);
        context.StartActivity(intent);
    }
}
