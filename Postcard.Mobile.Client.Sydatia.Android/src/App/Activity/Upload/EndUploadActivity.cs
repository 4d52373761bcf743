/*
 * Shows where an upload's payment ended. The title is bound to the view model, and the
 * check-payment command runs once on creation so the controller reports paid, refused or canceled.
 * Paid hides the resend button, while refused or canceled shows it. Resending reopens the upload
 * screen with the same card ids and closes this one. Back, by button or system, returns to Home
 * and closes this screen.
 */
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using ReactiveMarbles.ObservableEvents;
using System.Reactive.Disposables.Fluent;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload
{
    // Where the payment of the sent cards ended: paid, refused or canceled; a refused or canceled order can be sent again.
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EndUploadActivity : ToolbarActivity<EndUploadViewModel, EndUploadLocalizedModel, EndUploadCrossController>, IEndUploadCrossControllerDelegate
    {
        TextView MainTitle { get; set; }
        Button ResendButton { get; set; }
        Button BackButton { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Controller.Delegate = this;

            SetContentView(Resource.Layout.activity_end_upload);
            MainTitle = FindViewById<TextView>(Resource.Id.end_upload_main_title);
            ResendButton = FindViewById<Button>(Resource.Id.end_upload_resend);
            BackButton = FindViewById<Button>(Resource.Id.end_upload_back);
            SupportActionBar.Title = LocalizeModel.Title;
            ResendButton.Text = LocalizeModel.ResendCards;
            BackButton.Text = LocalizeModel.BackButtonTitle;

            this.WhenActivated(disposeBag =>
            {
                this.OneWayBind(ViewModel, vm => vm.MainTitle, a => a.MainTitle.Text).DisposeWith(disposeBag);
                ResendButton.Events().Click.ToUnit().InvokeCommand(ViewModel.ResendCardCommand).DisposeWith(disposeBag);
                // The back button goes through the same OnBackPressed override as the system back.
                BackButton.Events().Click.Subscribe(_ => OnBackPressed()).DisposeWith(disposeBag);
            });

            ViewModel.CheckPaymentProcessCommand.Execute().Subscribe();
        }

        public override void OnBackPressed()
        {
            // ClearTop with SingleTop asks for an existing Home to be reused and the activities
            // above it removed, rather than stacking a new Home.
            ApplicationNavigationService.OpenHome(this, null, ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            // Base OnBackPressed is not called; Finish closes this screen instead.
            Finish();
        }

        public void ResendCard()
        {
            // The view model's card ids are sent again. This screen closes so that going back from
            // upload does not return here.
            ApplicationNavigationService.OpenUpload(this, new UploadViewModel { CardIds = ViewModel.CardIds });
            Finish();
        }

        /// <summary>
        /// Until one of these callbacks runs, the button keeps the visibility set by the layout.
        /// </summary>
        public void OnProcessPaymentPaid() => ResendButton.Visibility = ViewStates.Gone;

        public void OnProcessPaymentRefused() => ResendButton.Visibility = ViewStates.Visible;

        public void OnProcessPaymentCanceled() => ResendButton.Visibility = ViewStates.Visible;
    }
}
