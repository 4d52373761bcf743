/*
 * Shows alerts as ReactiveUI dialog fragments that get their view model from the MVC fragment base
 * and run their button clicks through an alert cross controller. The generic fragment registers
 * itself as the controller's delegate and inflates the layout chosen by ResourceLayout. It then
 * sets up the two action buttons and binds their clicks to the view model's commands while the
 * fragment is active. ActionClicked and ActionTwoClicked dismiss the dialog and pass the view
 * model's Id to whichever delegates the hosting context implements. Two subclasses call the base
 * dialog builder first and then fill their own text views: one sets title, message and icon, the
 * other fills two title and body pairs.
 */
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Content;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Alert;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Alert;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using AAlertDialog = Android.App.Dialog;
using AButton = Android.Widget.Button;
using AImageView = Android.Widget.ImageView;
using ALayoutInflater = Android.Views.LayoutInflater;
using ATextView = Android.Widget.TextView;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog
{
    public class AlertPostcardDialogFragment<TAlertViewModel> : MvcDialogFragmentBase<TAlertViewModel, AlertLocalizedModel, AlertCrossController<TAlertViewModel>>, IAlertPostcardDialogFragment, IAlertCrossControllerDelegate
    where TAlertViewModel : AlertViewModel, new()
    {
        /// <summary>
        /// Both delegates are taken from the context in OnAttach, so an activity that implements
        /// neither interface gets no callbacks.
        /// </summary>
        public IAlertPostcardDialogFragmentDelegate Delegate { get; set; }
        public IAlertPostcardDialogFragmentActionDelegate DelegateAction { get; set; }
        /// <summary>
        /// Subclasses override this with the layout to inflate. That layout must contain the action
        /// button and icon ids looked up in OnCreateDialog.
        /// </summary>
        public virtual int ResourceLayout { get; }
        protected AButton _button { get; set; }
        protected AButton _button2 { get; set; }

        protected AImageView _icon { get; set; }

        public void ActionClicked()
        {
            // The dialog is dismissed before the delegates are notified, so handlers run with the
            // dialog already closing. DismissAllowingStateLoss lets the dismissal go through even
            // after the host has saved its state.
            DismissAllowingStateLoss();
            Delegate?.ClickActionOneButton(this, ViewModel.Id);
            DelegateAction?.ClickActionOneButton.Invoke(this, ViewModel.Id);
        }

        public void ActionTwoClicked()
        {
            DismissAllowingStateLoss();
            Delegate?.ClickActionTwoButton(this, ViewModel.Id);
            DelegateAction?.ClickActionTwoButton.Invoke(this, ViewModel.Id);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // An 'as' cast yields null when the context does not implement that interface. The
            // null-conditional calls in the click handlers rely on this.
            Delegate = context as IAlertPostcardDialogFragmentDelegate;
            DelegateAction = context as IAlertPostcardDialogFragmentActionDelegate;
        }


        public override global::Android.App.Dialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState)
        {
            // Registered before the view is built so that the controller's delegate callbacks
            // reach this fragment.
            Controller.Delegate = this;
            var dialog = base.OnCreateDialog(savedInstanceState);
            // The view is inflated with no parent, so its root layout params are ignored and the
            // window size is set explicitly below.
            var dialogView = ((global::Android.App.Activity)Activity).LayoutInflater.Inflate(ResourceLayout, null);
            _button = dialogView.FindViewById<AButton>(Resource.Id.btn_Action_One);
            _button2 = dialogView.FindViewById<AButton>(Resource.Id.btn_Action_Two);
            _icon = dialogView.FindViewById<AImageView>(Resource.Id.iconTitle);
            _button.Text = ViewModel.ActionOneTitle;
            _button2.Text = ViewModel.ActionTwoTitle;
            _button.Visibility = ViewModel.AlertActionOneType == AlertActionType.Hidden ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
            _button2.Visibility = ViewModel.AlertActionTwoType == AlertActionType.Hidden ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
            // The binding is only registered here; its subscriptions start when the fragment
            // activates.
            ConfigureBinding();
            dialog.SetContentView(dialogView);
            // -1 and -2 are Android's MATCH_PARENT and WRAP_CONTENT values, which give a
            // full-width window as tall as its content.
            dialog?.Window.SetLayout(-1, -2);

            dialog?.Window.SetGravity(global::Android.Views.GravityFlags.Center);
            return dialog;
        }

        private void ConfigureBinding()
        {
            // The block runs on each activation, and its disposeBag is disposed on deactivation.
            // Clicks therefore reach the commands only while the fragment is active.
            this.WhenActivated(disposeBag =>
            {
                // Each click becomes a Unit and triggers the command currently on the view model:
                // button one maps to ActionCommand, button two to ActionButtonTwoCommand.
                _button.Events().Click.ToUnit()
                .InvokeCommand(this, v => v.ViewModel.ActionCommand).DisposeWith(disposeBag);
                _button2.Events().Click.ToUnit().InvokeCommand(this, v => v.ViewModel.ActionButtonTwoCommand).DisposeWith(disposeBag);
            });
        }






        public override void OnDestroyView()
        {
            base.OnDestroyView();
        }
    }

    public class AlertPostcardDialogFragment : AlertPostcardDialogFragment<AlertViewModel>
    {
        protected ATextView _title { get; set; }
        protected ATextView _message { get; set; }
        /// <summary>
        /// The standard alert layout, which also holds the title, body and icon views used below.
        /// </summary>
        public override int ResourceLayout => Resource.Layout.dialog_alert;

        public override AAlertDialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState)
        {

            var dialog = base.OnCreateDialog(savedInstanceState);

            // The views are searched on the dialog rather than on the inflated view. This works
            // because the base has already set that view as the dialog's content.
            _title = dialog.FindViewById<ATextView>(Resource.Id.tvTitle);
            _message = dialog.FindViewById<ATextView>(Resource.Id.tvBody);
            if (!string.IsNullOrEmpty(ViewModel.IconName))
            {
                // The icon drawable is resolved by name at run time. An empty or null IconName
                // hides the icon instead.
                int resID = Context.Resources.GetIdentifier(ViewModel.IconName, "drawable", Context.PackageName);
                _icon.SetImageResource(resID);
                _icon.Visibility = global::Android.Views.ViewStates.Visible;
            }
            else
            {
                _icon.Visibility = global::Android.Views.ViewStates.Gone;
            }



            _title.Text = ViewModel.Title;
            _message.Text = ViewModel.Message;
            return dialog;
        }
    }



    public class AlertPostcardCreditsDialogFragment : AlertPostcardDialogFragment<AlertCreditsPricesViewModel>
    {
        protected ATextView _titleOne { get; set; }
        protected ATextView _messageOne { get; set; }
        protected ATextView _titleTwo { get; set; }
        protected ATextView _messageTwo { get; set; }


        /// <summary>
        /// The buy-info layout. It must contain the base's two action buttons and icon as well as
        /// the four text views below, because the base sets the button text before this override
        /// runs.
        /// </summary>
        public override int ResourceLayout => Resource.Layout.dialog_alert_buy_info;

        public override AAlertDialog OnCreateDialog(global::Android.OS.Bundle savedInstanceState)
        {

            var dialog = base.OnCreateDialog(savedInstanceState);

            // These lookups run after the base call, when the layout is already the dialog's
            // content. No single title or message is set here, and the icon keeps the visibility
            // given in the layout.
            _titleOne = dialog.FindViewById<ATextView>(Resource.Id.tvTitleOne);
            _messageOne = dialog.FindViewById<ATextView>(Resource.Id.tvBodyOne);
            _titleTwo = dialog.FindViewById<ATextView>(Resource.Id.tvTitleTwo);
            _messageTwo = dialog.FindViewById<ATextView>(Resource.Id.tvBodyTwo);

            _titleOne.Text = ViewModel.SendingBelgiumTitle;
            _messageOne.Text = ViewModel.SendingBelgiumContent;

            _titleTwo.Text = ViewModel.SendingForeignTitle;
            _messageTwo.Text = ViewModel.SendingForeignContent;

            return dialog;
        }
    }
}
