/*
 * Shows the sign-in welcome screen, binds its button to the view model's SignIn command, and
 * reacts to callbacks from the single sign-on controller. OnCreate registers the activity as the
 * controller's delegate, so the controller's results arrive in three methods. OnLoginSuccess
 * returns Result.Ok to the caller, OnEmailNotVerified opens an alert, and OnShowGcm starts
 * ConsentsActivity and waits for its result. That consent result comes back through
 * OnActivityResult, which tells the controller to accept or refuse and then closes the screen.
 * Both alert buttons are routed by the alert Id "email_not_verified": one opens a URL in a Custom
 * Tab and the other runs the view model's Logout command.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.Browser.CustomTabs;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.SignIn;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.SignIn;
using ReactiveUI;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using AndroidX.AppCompat.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.SignIn
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar",ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait,LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop)]
    public class SignInWelcomeActivity : ToolbarActivity<SingleSignOnViewModel, SignInWelcomeLocalizedModel, SingleSignOnCrossController>, ISingleSignOnCrossControllerDelegate , IAlertPostcardDialogFragmentActionDelegate
    {
        /// <summary>
        /// OnShowGcm sends this request code and OnActivityResult checks for it, so results with
        /// any other request code are not handled here.
        /// </summary>
        private const int GCM_REQUEST_CODE = 1;
        /// <summary>
        /// OnCreate sets this to ClickActionOne, and the string argument is the alert Id that
        /// chooses the action.
        /// </summary>
        public Action<IAlertPostcardDialogFragment, string> ClickActionOneButton { get; set; }
        public Action<IAlertPostcardDialogFragment, string> ClickActionTwoButton { get; set; }

        private Button SignInButton { get; set; }
        private TextView Description { get; set; }
        private TextView Subtitle { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Registering here, before any sign-in can start, ensures the controller's callbacks
            // reach this activity.
            Controller.Delegate = this;
            SetContentView(Resource.Layout.activity_signin_welcome);
            SignInButton = FindViewById<Button>(Resource.Id.SignInButton);
            Description = FindViewById<TextView>(Resource.Id.Description);
            Subtitle = FindViewById<TextView>(Resource.Id.Subtitle);

            SupportActionBar.Title = LocalizeModel.Title;
            SignInButton.Text = LocalizeModel.SignIn;
            Subtitle.Text = LocalizeModel.Subtitle;
            Description.Text = LocalizeModel.Description;
            ClickActionOneButton = ClickActionOne;
            ClickActionTwoButton = ClickActionTwo;
            
            ConfigureBindings();
        }

        /// <summary>
        /// Either outcome finishes the activity, but only after the controller's async call has
        /// completed.
        /// </summary>
        protected override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == GCM_REQUEST_CODE)
            {
                if (resultCode == Result.Ok)
                {
                    await Controller.AcceptCGUAsync();
                    Finish();
                }
                else
                {
                    await Controller.OnRefuseAsync();
                    Finish();
                }
            }
        }

        private void ConfigureBindings()
        {
            // The binding is created on each activation and disposed with it, so no command
            // subscription outlives an activation.
            this.WhenActivated(disposeBag =>
            {
                this.BindCommand(ViewModel, vm => vm.SignIn, activity => activity.SignInButton)
                    .DisposeWith(disposeBag);
            });
        }

        public void OnLoginSuccess()
        {
            // Result.Ok tells whichever activity started this screen that sign-in succeeded.
            SetResult(Result.Ok);
            Finish();
        }

        public void OnEmailNotVerified(string message)
        {
            // Once the fragment manager is destroyed there is nothing to host the dialog, so no
            // alert is shown.
            if (SupportFragmentManager.IsDestroyed)
                return;
            
            RunOnUiThread(() =>
            {
                var alert = new AlertPostcardDialogFragment();
                // The Id set here comes back as the string argument of ClickActionOne and
                // ClickActionTwo, which compare it against the same literal.
                alert.Arguments = MvcDialogFragmentBase<AlertViewModel>.GenerateArguments(new AlertEmailNotVerifiedViewModel(
                       message)
                { Id = "email_not_verified" });
                alert?.Show(SupportFragmentManager, "AlertPostcardDialogFragment");
            });
        }

        public void OnShowGcm()
        {
            var intent = new Intent(this, typeof(ConsentsActivity));
            StartActivityForResult(intent, GCM_REQUEST_CODE);
        }

        private void ClickActionOne(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
        {
            // A null Id does nothing, and any Id other than "email_not_verified" is ignored as
            // well.
            if (s == null)
                return;

            if(s.Equals("email_not_verified"))
            {
               OpenUrl(L.gcm_prod_resend_email_url);
            }
        }

        private void ClickActionTwo(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
        {
            if (s == null)
                return;

            if (s.Equals("email_not_verified"))
            {
                // Subscribe is what actually runs the command; its result is discarded.
                ViewModel.Logout.Execute().Subscribe();
            }
        }

        private void OpenUrl(string url)
        {
            // Only the toolbar colour is customised, and the colour resource is read through the
            // application context.
            CustomTabColorSchemeParams colorSchemeParams = new CustomTabColorSchemeParams.Builder()
                .SetToolbarColor(ContextCompat.GetColor(
                    PostcardApplication.Instance.ApplicationContext,
                    Resource.Color.sydatia_dark_slightly_blue))
                .Build();
            CustomTabsIntent customTab = new CustomTabsIntent.Builder()
                .SetShareState(CustomTabsIntent.ShareStateDefault)
                .SetDefaultColorSchemeParams(colorSchemeParams)
                .SetShowTitle(true)
                .Build();
            // NewTask is set because the tab is launched from the application context rather than
            // from this activity.
            customTab.Intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.NewTask);
            var uri = global::Android.Net.Uri.Parse(url);
            customTab.LaunchUrl(PostcardApplication.Instance.ApplicationContext, uri);
        }
    }
}
