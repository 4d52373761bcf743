/*
 * Runs the password recovery screen. It inflates the layout and fills its labels from the
 * localized model. It then two-way binds the email field to the view model and sends the confirm
 * button's clicks to the view model's ConfirmCommand. The cross controller reports each outcome
 * back through the delegate methods here, and each of them shows a short toast. Only a successful
 * recovery closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.PasswordRecovery;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.PasswordRecovery;
using Google.Android.Material.TextField;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.PasswordRecovery;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using ReactiveUI;
using System.Reactive.Disposables;
using System;
using AndroidX.CardView.Widget;
using ReactiveMarbles.ObservableEvents;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.Services;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PasswordRecoveryActivity : ToolbarActivity<PasswordRecoveryViewModel, PasswordRecoveryLocalizedModel, PasswordRecoveryCrossController>,
        IPasswordRecoveryCrossControllerDelegate
    {
        private TextView Subtitle { get; set; }
        private TextView Description { get; set; }
        private TextInputLayout Email { get; set; }
        private Button Transfer { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The controller is pointed at this activity before any binding exists, so every
            // result of ConfirmCommand has a receiver for its callback.
            Controller.Delegate = this;
            ConfigureView();
            ConfigureBindings();
        }

        private void ConfigureView()
        {
            // The layout must be inflated first, or the FindViewById lookups below find nothing
            // and return null.
            SetContentView(Resource.Layout.recovery_password_activity);

            Subtitle = FindViewById<TextView>(Resource.Id.PasswordRecoverySubtitle);
            Description = FindViewById<TextView>(Resource.Id.PasswordRecoveryDescription);
            Email = FindViewById<TextInputLayout>(Resource.Id.PasswordRecoveryEmail);
            Transfer = FindViewById<Button>(Resource.Id.PasswordRecoveryTransfer);

            // The action bar title and the on-screen subtitle both show LocalizeModel.Title.
            SupportActionBar.Title = LocalizeModel.Title;
            Subtitle.Text = LocalizeModel.Title;
            Email.Hint = LocalizeModel.Mail;
            Description.Text = LocalizeModel.Text;
            Transfer.Text = LocalizeModel.Confirm;
        }

        private void ConfigureBindings()
        {
            // The bindings live only while the activity is activated, and the dispose bag removes
            // them on deactivation.
            this.WhenActivated(disposeBag =>
            {
                // This is a two-way binding: text typed into the EditText flows into vm.Email, and
                // changes to vm.Email are written back to the field.
                this.Bind(ViewModel, vm => vm.Email, a => a.Email.EditText.Text).DisposeWith(disposeBag);
                // Each click is turned into Unit and runs ConfirmCommand, and InvokeCommand skips
                // a click while the command cannot execute.
                this.Transfer.Events().Click.ToUnit().InvokeCommand(ViewModel.ConfirmCommand).DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// The validation message is appended to a fixed prefix.
        /// </summary>
        public void OnInvalidEmail(string error)
        {
            Toast.MakeText(this, "OnInvalidEmail " + error, ToastLength.Short).Show();
        }

        public void OnRecoverySuccess()
        {
            Toast.MakeText(this, "OnRecoverySuccess", ToastLength.Short).Show();
            // Closing only after success leaves the user on this screen to retry after the other
            // outcomes.
            this.Finish();
        }

        public void OnRecoveryFailed()
        {
            Toast.MakeText(this, "OnRecoveryFailed", ToastLength.Short).Show();
        }

        public void OnNoInternet()
        {
            Toast.MakeText(this, "OnNoInternet", ToastLength.Short).Show();
        }
    }
}
