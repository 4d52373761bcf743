/*
 * Runs the home tab where the user picks a single-photo or a multi-photo postcard. OnCreate wires
 * the controller delegate and the dialog button actions, binds the two cards to view model
 * commands, starts the consent check and asks for notification permission. When consent is needed,
 * the controller calls back here and ConsentsActivity is launched for a result; that result then
 * runs AcceptCgu or RefuseCgu. When the profile needs updating, an alert is shown whose first
 * button opens the account editor. Each resume refreshes the pending-cards badge.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using AndroidX.AppCompat.App;
using Postcard.Mobile.Client.Core.ViewModels.Card;
using ReactiveUI;
using System.Reactive.Disposables;
using Postcard.Mobile.Client.Core.CrossControllers.Card;
using Postcard.Mobile.Client.Core.Delegate;
using Postcard.Mobile.Client.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Consents;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using System;
using Postcard.Mobile.Client.Core.ViewModels.Alert;
using AndroidX.CardView.Widget;
using OneSignalSDK.DotNet;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;
using AndroidX.Core.App;
using AsyncAwaitBestPractices;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Core.ViewModels.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.Services;
using Postcard.Mobile.Client.Core.LocalizedModel.Card;
using Sydatia.AddressValidation.Api.Client.Api;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.CardChoice
{
    [Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CardChoiceActivity : TabBarActivity<CardChoiceViewModel, CardChoiceLocalizedModel, CardChoiceCrossController>,
        ICardChoiceCrossControllerDelegate, IAlertPostcardDialogFragmentActionDelegate
    {
        /// <summary>
        /// This request code ties the ConsentsActivity result back to OnActivityResult; it is used
        /// only for that screen.
        /// </summary>
        private const int GcmRequestCode = 1;
        /// <summary>
        /// This request code is passed along with the POST_NOTIFICATIONS permission request.
        /// </summary>
        private const int PermissionNotificationRequestCode = 400;

        /// <summary>
        /// Alert dialog buttons call these actions with the dialog and the alert id, which lets one
        /// handler tell alerts apart.
        /// </summary>
        public Action<IAlertPostcardDialogFragment, string> ClickActionOneButton { get; set; }
        public Action<IAlertPostcardDialogFragment, string> ClickActionTwoButton { get; set; }

        private CardView PhotoCardView { get; set; }
        private CardView MultiPhotoCardView { get; set; }
        private TextView CardChoiceSendPhotoTextview { get; set; }
        private TextView CardChoiceActivityMultiPhoto { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The delegate is assigned before base.OnCreate and well before CheckCguAcceptance
            // runs, so the controller's alert callbacks have a receiver.
            Controller.Delegate = this;
            base.OnCreate(savedInstanceState);

            ClickActionOneButton = ClickActionOne;
            ClickActionTwoButton = ClickActionTwo;

            SetContentView(Resource.Layout.card_choice_activity);

            PhotoCardView = FindViewById<CardView>(Resource.Id.PhotoCardView);
            MultiPhotoCardView = FindViewById<CardView>(Resource.Id.MultiPhotoCardView);
            CardChoiceSendPhotoTextview = FindViewById<TextView>(Resource.Id.CardChoiceSendPhotoTextview);
            CardChoiceActivityMultiPhoto = FindViewById<TextView>(Resource.Id.CardChoiceActivityMultiPhoto);

            ConfigureBindings();

            // This title comes from the view model, not from the localized model.
            SupportActionBar.Title = ViewModel.Title;

            // Execute returns a cold observable, so Subscribe is what actually starts the check;
            // its outcome arrives through the delegate methods below.
            Controller.CheckCguAcceptance.Execute().Subscribe();

            // Android 13+ (API 33) - Check and request POST_NOTIFICATIONS permission
            if ((int)Build.VERSION.SdkInt >= 33)
            {
                // From API 33 on, notifications need a runtime permission; any result is matched
                // by request code 400.
                PermissionsChecker.CheckPermission(this, "android.permission.POST_NOTIFICATIONS", PermissionNotificationRequestCode);
            }
            else
            {
                // Below API 33 there is no runtime permission, so OneSignal is asked to prompt
                // only when the user has turned notifications off. The returned task is not
                // awaited, and OnCreate carries on at once.
                var notificationManager = NotificationManagerCompat.From(this);
                if (!notificationManager.AreNotificationsEnabled())
                {
                    OneSignal.Notifications.RequestPermissionAsync(true);
                }
            }

            CardChoiceSendPhotoTextview.Text = L.card_choice_send_photo;
            CardChoiceActivityMultiPhoto.Text = L.card_choice_send_multi_photo;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent? data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only the consents result is handled here. Result.Ok accepts; any other code refuses,
            // so backing out of ConsentsActivity (Canceled) runs RefuseCgu.
            if (requestCode == GcmRequestCode)
            {
                if (resultCode == Result.Ok)
                {
                    Controller.AcceptCgu.Execute().Subscribe();
                }
                else
                {
                    Controller.RefuseCgu.Execute().Subscribe();
                }
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The badge refresh is not awaited, so OnResume returns immediately while the update
            // completes in the background.
            TabBarController.UpdatePendingCardsBadgeAsync().SafeFireAndForget();
        }

        private void ConfigureBindings()
        {
            // Both bindings last only while the activity is activated; each card's click runs its
            // command.
            this.WhenActivated(diposeBag =>
            {
                this.BindCommand(ViewModel, vm => vm.PhotoClickCommand, a => a.PhotoCardView)
                .DisposeWith(diposeBag);
                this.BindCommand(ViewModel, vm => vm.MultiPhotoClickCommand, a => a.MultiPhotoCardView)
                .DisposeWith(diposeBag);
            }, this);
        }

        protected override int GetSelectedItems()
        {
            // This screen's bottom menu item is menu_bag.
            return Resource.Id.menu_bag;
        }

        private void ClickActionOne(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
        {
            // Only the profile-update alert's first button does anything, and it opens the account
            // editor; other alert ids are ignored.
            if (s == AlertViewModel.ID_UPDATE_PROFILE)
            {
                ApplicationNavigationService.OpenEditAccount(this);
            }
        }

        private void ClickActionTwo(IAlertPostcardDialogFragment alertPostcardDialogFragment, string s)
        {
        }

        public void SendPhotoClicked(PostcardCardType step)
        {
            // The type handed on is always Classic here, whatever step holds;
            // SendMultiPhotoClicked always uses Multi.
            ApplicationNavigationService.OpenSendCard(this, new PostcardCardTypeViewModel
            {
                Type = PostcardCardType.Classic
            });
        }

        public void SendMultiPhotoClicked(PostcardCardType step)
        {
            ApplicationNavigationService.OpenSendCard(this, new PostcardCardTypeViewModel
            {
                Type = PostcardCardType.Multi
            });
        }

        public void OnShouldShowAlertAcceptCGU()
        {
            Intent nextActivity = new Intent(this, typeof(ConsentsActivity));
            // GcmRequestCode is what lets OnActivityResult recognize this screen's result.
            StartActivityForResult(nextActivity, GcmRequestCode);
        }

        public void OnShouldShowAlertNeedUpdateProfile()
        {
            AlertPostcardDialogFragment alert = new AlertPostcardDialogFragment();
            // The id ID_UPDATE_PROFILE is the value ClickActionOne checks before opening the
            // account editor.
            alert.Arguments = AlertPostcardDialogFragment.GenerateArguments(new AlertShowAlertNeedUpdateProfileViewModel
            {
                Id = AlertViewModel.ID_UPDATE_PROFILE
            });

            ExecuteIfIsOnResume(() => alert.Show(SupportFragmentManager, nameof(AlertPostcardDialogFragment)));
        }

        public void OnConsultCGU(string cguUrl)
        {
        }

        public void OnRefused()
        {
        }
    }
}
