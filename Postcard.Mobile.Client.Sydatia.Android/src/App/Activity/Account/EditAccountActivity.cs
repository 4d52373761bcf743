/*
 * Edits the account's names, marketing consent and return address, binding the text fields and
 * checkbox both ways to the view model so typed values flow straight into it. The return address
 * is chosen on a separate screen reached through a lazily built picker. OnReturnAddress starts
 * that screen, OnActivityResult hands its outcome to the picker, and the picker's Picked event
 * updates the view model through the controller. OnSaved and OnCancel, called through the delegate
 * interface, both close the activity.
 */
using Android.Runtime;
using Google.Android.Material.TextField;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.ReturnAddress;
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
    // The account's form: names, marketing consent and the return address (its own screen), saved to the server.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditAccountActivity : ToolbarActivity<EditAccountViewModel, EditAccountLocalizedModel, EditAccountCrossController>, IEditAccountCrossControllerDelegate
    {
        private ReturnAddressPicker _returnAddressPicker;
        /// <summary>
        /// Created on first use and reused afterwards, so the Picked handler, Pick and
        /// OnActivityResult all work with the same picker instance.
        /// </summary>
        private ReturnAddressPicker ReturnAddressPicker => _returnAddressPicker ??= new ReturnAddressPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this);

        TextInputLayout Firstname { get; set; }
        TextInputLayout Lastname { get; set; }
        TextView ReturnAddress { get; set; }
        CheckBox OptInMarketing { get; set; }
        Button SaveButton { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Controller.Delegate = this;
            // Subscribed once per OnCreate, before any result can arrive, so an address picked on
            // the other screen is pushed into the view model through the controller.
            ReturnAddressPicker.Picked += (sender, args) => Controller.UpdateReturnAddressViewModel(args.Data);

            SetContentView(Resource.Layout.activity_edit_account);
            Firstname = FindViewById<TextInputLayout>(Resource.Id.edit_account_firstname);
            Lastname = FindViewById<TextInputLayout>(Resource.Id.edit_account_lastname);
            ReturnAddress = FindViewById<TextView>(Resource.Id.edit_account_return_address);
            OptInMarketing = FindViewById<CheckBox>(Resource.Id.edit_account_optin_marketing);
            SaveButton = FindViewById<Button>(Resource.Id.edit_account_save);
            SupportActionBar.Title = LocalizeModel.Title;
            Firstname.Hint = LocalizeModel.Firstname;
            Lastname.Hint = LocalizeModel.Lastname;
            SaveButton.Text = LocalizeModel.Save;

            this.WhenActivated(disposeBag =>
            {
                this.Bind(ViewModel, vm => vm.FirstName, a => a.Firstname.EditText.Text).DisposeWith(disposeBag);
                this.Bind(ViewModel, vm => vm.Lastname, a => a.Lastname.EditText.Text).DisposeWith(disposeBag);
                this.Bind(ViewModel, vm => vm.OptInMarketing, a => a.OptInMarketing.Checked).DisposeWith(disposeBag);
                // A null or empty address shows the localized ReturnAddress text as a prompt. An
                // empty value displays that prompt, and a filled one displays the address itself.
                this.OneWayBind(ViewModel, vm => vm.ReturnAddress, a => a.ReturnAddress.Text, address => string.IsNullOrEmpty(address) ? LocalizeModel.ReturnAddress : address).DisposeWith(disposeBag);
                ReturnAddress.Events().Click.ToUnit().InvokeCommand(ViewModel.ReturnAddressCommand).DisposeWith(disposeBag);
                SaveButton.Events().Click.ToUnit().InvokeCommand(ViewModel.SaveCommand).DisposeWith(disposeBag);
            });

            // Only a fresh start loads the user's data; when the activity is recreated from saved
            // state, the fetch is skipped.
            if (savedInstanceState == null)
            {
                ViewModel.GetUserInfosCommand.Execute().Subscribe();
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Forwarded so the picker receives the outcome of the screen it opened.
            ReturnAddressPicker.OnActivityResult(requestCode, resultCode, data);
        }

        public void OnCancel() => Finish();

        public void OnSaved() => Finish();

        // The return address screen hands its address back unsaved: this form saves it with the account.
        public void OnReturnAddress()
        {
            ViewModel.ReturnAddressViewModel.IsEditing = true;
            ReturnAddressPicker.Pick(ViewModel.ReturnAddressViewModel);
        }

        /// <summary>
        /// Opens the given url with whichever app handles a view intent, typically the browser.
        /// </summary>
        public void OnConsultCGU(string url) => StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url)));

        public void NoInternet() => Toast.MakeText(this, L.alert_no_connection_message, ToastLength.Short).Show();
    }
}
