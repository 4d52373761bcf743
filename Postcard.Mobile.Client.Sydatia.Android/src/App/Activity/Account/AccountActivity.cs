/*
 * Displays the signed-in account's details and turns the screen's two buttons into view-model
 * commands, while navigation and error reporting come back through the delegate methods. OnCreate
 * first wires the controller delegate, then finds and labels the views, and only after that
 * registers bindings that live while the activity is active. Each activation also reruns the
 * profile fetch, so coming back to the screen shows current values.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Account;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Account;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Account;
using ReactiveMarbles.ObservableEvents;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using System.Reactive.Disposables.Fluent;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Account
{
    // The signed-in person's account: name, e-mail, birthday, return address and credits, with the way to edit them.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountActivity : ToolbarActivity<AccountViewModel, AccountLocalizedModel, AccountCrossController>, IAccountCrossControllerDelegate
    {
        TextView FullName { get; set; }
        TextView Email { get; set; }
        TextView Birthdate { get; set; }
        TextView ReturnAddress { get; set; }
        TextView Credits { get; set; }
        Button EditButton { get; set; }
        Button TransferButton { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before any command can run, so delegate callbacks such as OnEdit or NoInternet
            // land on this activity.
            Controller.Delegate = this;

            // The layout has to be inflated before the FindViewById calls below, which would
            // otherwise return null.
            SetContentView(Resource.Layout.activity_account);
            FullName = FindViewById<TextView>(Resource.Id.account_name);
            Email = FindViewById<TextView>(Resource.Id.account_email);
            Birthdate = FindViewById<TextView>(Resource.Id.account_birthdate);
            ReturnAddress = FindViewById<TextView>(Resource.Id.account_return_address);
            Credits = FindViewById<TextView>(Resource.Id.account_credits);
            EditButton = FindViewById<Button>(Resource.Id.account_edit);
            TransferButton = FindViewById<Button>(Resource.Id.account_credits_transfer);
            SupportActionBar.Title = LocalizeModel.Title;
            TransferButton.Text = LocalizeModel.CreditsTransfer;
            EditButton.Text = L.recipient_edit;

            this.WhenActivated(disposeBag =>
            {
                this.OneWayBind(ViewModel, vm => vm.FullName, a => a.FullName.Text).DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, vm => vm.Email, a => a.Email.Text).DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, vm => vm.BirthdayFormatted, a => a.Birthdate.Text).DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, vm => vm.ReturnAddress, a => a.ReturnAddress.Text).DisposeWith(disposeBag);
                // With the label "Credits" and a view-model value of 12, the text shows "Credits:
                // 12".
                this.OneWayBind(ViewModel, vm => vm.Credits, a => a.Credits.Text, credits => $"{LocalizeModel.Credits}: {credits}").DisposeWith(disposeBag);
                EditButton.Events().Click.ToUnit().InvokeCommand(ViewModel.EditCommand).DisposeWith(disposeBag);
                TransferButton.Events().Click.ToUnit().InvokeCommand(ViewModel.TransferCreditCommand).DisposeWith(disposeBag);
                // Runs on every activation, so returning from the edit screen reloads the profile.
                // The subscription is dropped together with the bindings on deactivation.
                ViewModel.FetchProfileCommand.Execute().Subscribe().DisposeWith(disposeBag);
            });
        }

        public void TransferCredit() => ApplicationNavigationService.OpenCreditsTransfer(this);

        public void OnEdit() => ApplicationNavigationService.OpenEditAccount(this);

        public void OnCancel() => Finish();

        /// <summary>
        /// Shows only a short toast; the screen keeps whatever it already displays.
        /// </summary>
        public void NoInternet() => Toast.MakeText(this, L.alert_no_connection_message, ToastLength.Short).Show();
    }
}
