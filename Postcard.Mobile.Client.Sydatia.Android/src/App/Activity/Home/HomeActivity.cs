/*
 * Hosts the home tab by adding three fragments (birthday contacts, recent contacts and home cards)
 * to one container, and sends their Send events either to the card-sending screen or to a birthday
 * dialog. OnCreate builds the fragments before setting up bindings, because the bindings subscribe
 * to those fragment properties. It then handles any intent that asks to open a birthday
 * notification dialog. A terms check may open the consents screen for a result, which is reported
 * back to the view model as accept or refuse. Notification permission is requested through the
 * permission checker on API 33 and above, or through OneSignal on older versions.
 */
using System.Linq.Expressions;
using System.Text.Json;
using AndroidX.Core.App;
using OneSignalSDK.DotNet;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Birthday;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Contact;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Layouts;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;
using Postcard.Mobile.Client.Sydatia.Core.Analytics;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Birthday;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;

[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",
    ScreenOrientation = ScreenOrientation.Portrait)]
public class HomeActivity : TabBarActivity<HomeViewModel>,
    IAlertPostcardDialogFragmentActionDelegate
{
    /// <summary>
    /// Set in ConfigureView; the string argument is compared against alert ids such as
    /// UpdateProfileAlertId to decide what the button does.
    /// </summary>
    public Action<IAlertPostcardDialogFragment, string> ClickActionOneButton { get; set; }
    public Action<IAlertPostcardDialogFragment, string> ClickActionTwoButton { get; set; }

    /// <summary>
    /// Request code used to start ConsentsActivity; OnActivityResult matches on it to accept or
    /// refuse the terms.
    /// </summary>
    private const int GcmRequestCode = 1;
    /// <summary>
    /// Request code handed to the permission checker for the POST_NOTIFICATIONS request.
    /// </summary>
    private const int PermissionNotificationRequestCode = 400;

    /// <summary>
    /// Given as the id of the update-profile alert and compared in ClickActionOne to route its
    /// first button.
    /// </summary>
    private const string UpdateProfileAlertId = "update_profile";
    
    /// <summary>
    /// Resolved from the service locator on every access rather than stored.
    /// </summary>
    private IPostcardAnalyticsEventService AnalyticsEventService => ServiceLocator.Current.GetService<IPostcardAnalyticsEventService>()!;

    /// <summary>
    /// Tells the tab bar base class to mark the home item as selected.
    /// </summary>
    protected override int GetSelectedItems() => Resource.Id.NavHome;

    /// <summary>
    /// Each access resolves from the locator; ConfigureView reads these once to give each fragment
    /// its view model.
    /// </summary>
    private HomeCardsViewModel HomeCardsViewModel => ServiceLocator.Current.GetService<HomeCardsViewModel>()!;
    private RecentContactsViewModel RecentContactsViewModel => ServiceLocator.Current.GetService<RecentContactsViewModel>()!;
    private ContactsBirthdayViewModel ContactsBirthdayViewModel => ServiceLocator.Current.GetService<ContactsBirthdayViewModel>()!;

    private HomeCardsFragment HomeCardsFragment { get; set; }
    private ContactsBirthdayFragment ContactsBirthdayFragment { get; set; }
    private RecentContactsFragment RecentContactsFragment { get; set; }

    private LinearLayout LinearLayout { get; set; }

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.home_activity);
        // Container that ConfigureView adds the three fragments to.
        LinearLayout =  FindViewById<LinearLayout>(Resource.Id.content_frame);
        ConfigureView();
        SetUpBindings();
        // Covers the intent that started the activity; later intents reach HandleIntent through
        // OnNewIntent.
        HandleIntent(Intent);
        // The command only runs once subscribed, so Subscribe is required here.
        ViewModel.CheckCguAcceptance.Execute().Subscribe();
        // Android 13 (API 33) made notification posting a runtime permission, so it is requested
        // there.
        if ((int)Build.VERSION.SdkInt >= 33)
        {
            PermissionsChecker.CheckPermission(this, global::Android.Manifest.Permission.PostNotifications, PermissionNotificationRequestCode);
        }
        else
        {
            // Older versions have no runtime prompt, so OneSignal is asked only when notifications
            // are currently disabled.
            if (!NotificationManagerCompat.From(this).AreNotificationsEnabled())
                OneSignal.Notifications.RequestPermissionAsync(true);
        }
        
    }

    protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
    {
        base.OnActivityResult(requestCode, resultCode, data);
        switch (requestCode) {
            // The guarded case must come before the plain one; otherwise every result, including
            // OK, would be treated as a refusal.
            case GcmRequestCode when resultCode == Result.Ok:
                ViewModel.AcceptCgu.Execute().Subscribe();
                break;
            case GcmRequestCode:
                ViewModel.RefuseCgu.Execute().Subscribe();
                break;
        }
    }

    protected override void OnNewIntent(Intent? intent)
    {
        base.OnNewIntent(intent);
        HandleIntent(intent);
    }
    
    private void HandleIntent(Intent? intent)
    {
        // Returns without action unless the extras hold navigateTo set to the birthday dialog's
        // type name.
        if (intent?.Extras is null) return;
        if (!intent.Extras.ContainsKey("navigateTo")) return;

        if (intent.GetStringExtra("navigateTo") != nameof(NotificationBirthdayDialogFragment)) return;
        // The payload is JSON under birthday_notification_view_model, and only its Id, FirstName
        // and LastName go into the dialog's view model.
        var birthdayNotification = JsonSerializer.Deserialize<BirthdayNotification>(intent.GetStringExtra("birthday_notification_view_model")!);
        var viewModel = new NotificationBirthdayViewModel(birthdayNotification.Id, birthdayNotification.FirstName, birthdayNotification.LastName);
        // The open is logged before the dialog is shown.
        AnalyticsEventService.LogOpenLocalNotification(MPAnalyticsEvents.Value.LocalNotificationTypeBirthday);
        OpenNotificationBirthdayController(viewModel);
    }

    private void ConfigureView()
    {
        SupportActionBar.Title = L.tab_bar_home;
        ClickActionOneButton = ClickActionOne;
        ClickActionTwoButton = ClickActionTwo;

        // Fragments are added in this order: birthdays, recent contacts, home cards.
        ContactsBirthdayFragment = new ContactsBirthdayFragment
        {
            ViewModel = ContactsBirthdayViewModel
        };
        LinearLayout.AddFragment(ContactsBirthdayFragment, this);

        RecentContactsFragment = new RecentContactsFragment
        {
            ViewModel = RecentContactsViewModel
        };
        LinearLayout.AddFragment(RecentContactsFragment, this);
        
        HomeCardsFragment = new HomeCardsFragment
        {
            ViewModel = HomeCardsViewModel
        };
        LinearLayout.AddFragment(HomeCardsFragment, this);
        
    }

    private void SetUpBindings()
    {
        // Subscriptions go into disposeBag, so they end when the activity deactivates and are made
        // again when it is next activated.
        this.WhenActivated(disposeBag =>
        {
            // WhenAnyObservable follows the fragment's ViewModel property, so a replaced view
            // model is subscribed to automatically; ObserveOn keeps the navigation on the UI
            // thread.
            HomeCardsFragment.WhenAnyObservable(it => it.ViewModel.Send)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(OpenPostcard)
                .DisposeWith(disposeBag);

            RecentContactsFragment.WhenAnyObservable(it => it.ViewModel.Send)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(OpenPostcard)
                .DisposeWith(disposeBag);

            // A Send from the birthday list opens the birthday dialog first instead of going
            // straight to the card screen.
            ContactsBirthdayFragment.WhenAnyObservable(it => it.ViewModel.Send)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(OpenNotificationBirthdayController)
                .DisposeWith(disposeBag);
            
            ViewModel.ShowAlertAcceptCGU
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => {
                    var intent = new Intent(this, typeof(ConsentsActivity));
                    // The result comes back in OnActivityResult under GcmRequestCode.
                    StartActivityForResult(intent, GcmRequestCode);
                }
            ).DisposeWith(disposeBag);
            
            ViewModel.ShowAlertNeedUpdateProfile
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ =>
                {
                    var alert = new AlertPostcardDialogFragment();
                    alert.Arguments = AlertPostcardDialogFragment.GenerateArguments(new AlertShowAlertNeedUpdateProfileViewModel
                    {
                        Id = UpdateProfileAlertId
                    });
                    // Showing goes through ExecuteIfIsOnResume, so it depends on the resumed state
                    // and is not run directly from the stream.
                    ExecuteIfIsOnResume(() => { alert.Show(SupportFragmentManager, nameof(AlertPostcardDialogFragment)); });
                }
            )
            .DisposeWith(disposeBag);
        });
    }

    private void OpenPostcard(ParametersModel parametersModel) => ApplicationNavigationService.OpenSendCard(this, parametersModel);
    
    private void OpenNotificationBirthdayController(NotificationBirthdayViewModel viewModel)
    {
        var dialogFragment = ApplicationNavigationService.OpenDialogNotificationBirthday(this, SupportFragmentManager, viewModel);
        // A Send from the dialog dismisses it at once and then opens the card screen with the same
        // parameters.
        dialogFragment.WhenAnyObservable(it => it.ViewModel.Send)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(paramsModel =>
                {
                    dialogFragment.DismissNow();
                    OpenPostcard(paramsModel);
                }
            );
    }
    
    private void ClickActionOne(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
    {
        // Only the update-profile alert is acted on; any other id falls through with no effect.
        if (s == UpdateProfileAlertId)
        {
            ApplicationNavigationService.OpenEditAccount(this);
            return;
        }
    }

    /// <summary>
    /// The second button does nothing for any alert id.
    /// </summary>
    private void ClickActionTwo(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
    {
    }
}
