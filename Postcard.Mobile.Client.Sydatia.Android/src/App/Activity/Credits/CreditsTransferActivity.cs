/*
 * Shows the transfer form and two-way binds the e-mail field to the view model. It shows the view
 * model's e-mail error on that field and sends confirm taps to the confirm command. The cross
 * controller answers through the delegate methods: an invalid address sets the field's error
 * directly, and success or failure each shows its own alert dialog.
 */
using Google.Android.Material.TextField;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Credits;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using ReactiveMarbles.ObservableEvents;
using System.Reactive.Disposables.Fluent;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits
{
    // The account's credits given to another account, by its e-mail address.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreditsTransferActivity : ToolbarActivity<CreditsTransferViewModel, CreditsTransferLocalizedModel, CreditsTransferCrossController>, ICreditsTransferCrossControllerDelegate
    {
        TextView SubTitle { get; set; }
        TextView Description { get; set; }
        TextInputLayout Email { get; set; }
        Button ConfirmButton { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Assigned before the bindings exist, so controller callbacks raised by the confirm
            // command land in this activity.
            Controller.Delegate = this;

            SetContentView(Resource.Layout.activity_credits_transfer);
            SubTitle = FindViewById<TextView>(Resource.Id.credits_transfer_subtitle);
            Description = FindViewById<TextView>(Resource.Id.credits_transfer_description);
            Email = FindViewById<TextInputLayout>(Resource.Id.credits_transfer_email);
            ConfirmButton = FindViewById<Button>(Resource.Id.credits_transfer_confirm);
            SupportActionBar.Title = LocalizeModel.Title;
            SubTitle.Text = LocalizeModel.SubTitle;
            Description.Text = LocalizeModel.Description;
            Email.Hint = LocalizeModel.EmailPlaceholder;
            ConfirmButton.Text = LocalizeModel.Confirm;

            this.WhenActivated(disposeBag =>
            {
                // Two-way: typing updates vm.Email, and changes to vm.Email rewrite the field's
                // text.
                this.Bind(ViewModel, vm => vm.Email, a => a.Email.EditText.Text).DisposeWith(disposeBag);
                // The error is set on the inner EditText, not on the TextInputLayout. A null error
                // clears it.
                this.OneWayBind(ViewModel, vm => vm.EmailError, a => a.Email.EditText.Error).DisposeWith(disposeBag);
                ConfirmButton.Events().Click.ToUnit().InvokeCommand(ViewModel.ConfirmCommand).DisposeWith(disposeBag);
            });
        }

        /// <summary>
        /// Writes the same Error property as the EmailError binding, so whichever writes last is
        /// the one shown.
        /// </summary>
        public void OnInvalidEmail(string error) => Email.EditText.Error = error;

        /// <summary>
        /// Success and failure each build a fresh alert view model, so the dialog's content depends
        /// only on which type is used.
        /// </summary>
        public void OnTransfertSuccess() => AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertTransferCreditsSuccessViewModel());

        public void OnTransfertFailed() => AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertTransferCreditsFailedViewModel());
    }
}
