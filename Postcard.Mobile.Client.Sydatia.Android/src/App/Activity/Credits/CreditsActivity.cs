/*
 * Builds the credits screen from the localized model, wires its buy button to the view model's buy
 * command, and makes itself the cross controller's delegate so the controller's answers come back
 * here. A top-up URL opens a webview, a missing login opens sign-in, no connection shows a toast,
 * and a price alert shows a dialog. On creation it asks the controller to check credits. When the
 * starting intent carries a query parameter string, it also runs the buy command with that string
 * at once.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Credits;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Credits;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;
using ReactiveMarbles.ObservableEvents;
using System.Reactive.Disposables.Fluent;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Credits
{
    // The credits tab: what credits buy (the prices, once per app version) and the server's top-up page.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CreditsActivity : TabBarActivity<CreditsViewModel, CreditsLocalizedModel, CreditsCrossController>, ICreditsCrossControllerDelegate
    {
        /// <summary>
        /// Intent extra key. When another screen starts this activity with a string under it,
        /// OnCreate runs the buy command with that string instead of waiting for a tap.
        /// </summary>
        public const string QueryParameterExtra = "queryParameter";

        TextView SubTitle { get; set; }
        TextView Description { get; set; }
        Button BuyButton { get; set; }

        protected override int GetSelectedItems() => Resource.Id.NavPostcard;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set before CheckCredits and the buy command run below, so every callback they raise
            // reaches this activity.
            Controller.Delegate = this;

            SetContentView(Resource.Layout.activity_credits);
            SubTitle = FindViewById<TextView>(Resource.Id.credits_subtitle);
            Description = FindViewById<TextView>(Resource.Id.credits_description);
            BuyButton = FindViewById<Button>(Resource.Id.credits_buy);
            SupportActionBar.Title = LocalizeModel.Title;
            SubTitle.Text = LocalizeModel.SubTitle;
            Description.Text = LocalizeModel.Description;
            BuyButton.Text = LocalizeModel.Buy;

            this.WhenActivated(disposeBag =>
            {
                // A tap passes a null parameter, unlike the intent path below, which passes the
                // extra's value. This subscription lives only while the activity is activated.
                BuyButton.Events().Click.Select(_ => (string)null).InvokeCommand(ViewModel.BuyBundleCommand).DisposeWith(disposeBag);
            });

            Controller.CheckCredits();
            if (Intent.GetStringExtra(QueryParameterExtra) is { } queryParameter)
            {
                // Executed directly with Subscribe, outside WhenActivated, so it runs on every
                // OnCreate whose intent still holds the extra.
                ViewModel.BuyBundleCommand.Execute(queryParameter).Subscribe();
            }
        }

        public void BuyCredits(string buyCreditsUrl) => ApplicationNavigationService.OpenWebview(this, new WebviewViewModel { Url = buyCreditsUrl });

        public void SendOnNeedLogin() => ApplicationNavigationService.OpenSignInWelcome(this);

        public void OnNoInternet() => Toast.MakeText(this, L.alert_no_connection_message, ToastLength.Short).Show();

        public void OnShowCreditsPriceAlert(AlertCreditsPricesViewModel vm)
        {
            var dialog = new AlertPostcardCreditsDialogFragment { Arguments = MvcDialogFragmentBase<AlertCreditsPricesViewModel>.GenerateArguments(vm) };
            // The dialog's view model travels in the fragment's Arguments bundle built by
            // GenerateArguments. The tag is the fragment's type name.
            dialog.Show(SupportFragmentManager, nameof(AlertPostcardCreditsDialogFragment));
        }
    }
}
