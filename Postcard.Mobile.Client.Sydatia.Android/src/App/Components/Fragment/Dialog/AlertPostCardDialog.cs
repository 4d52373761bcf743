/*
 * Shows an alert as a plain Android dialog built from a generic alert view model. The view model
 * is handed in through the public constructor and read once in OnCreate. OnCreate inflates the
 * layout, copies the titles, texts, button labels and icon onto the views, and then wires both
 * buttons to close the dialog. The click subscriptions go into one shared CompositeDisposable,
 * which Dismiss disposes right after the dialog closes.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog
{
    public class AlertPostCardDialog<TAlertViewModel> : global::Android.App.Dialog, IViewFor<TAlertViewModel>, IActivatableView where TAlertViewModel : AlertViewModel, new()
    {

        /// <summary>
        /// Must be set before the dialog is shown, because OnCreate reads it without a null check.
        /// IViewFor.ViewModel casts any assigned object to TAlertViewModel.
        /// </summary>
        public TAlertViewModel ViewModel { get; set; }
        /// <summary>
        /// Holds both button click subscriptions so that they end together when Dismiss runs.
        /// </summary>
        private CompositeDisposable _disposable { get; set; } = new CompositeDisposable();
        /// <summary>
        /// Android
        /// </summary>
        protected TextView _title { get; set; }
        protected TextView _message { get; set; }
        protected Button _button { get; set; }
        protected Button _button2 { get; set; }
        protected ImageView _icon { get; set; }


        /// <summary>
        /// This is the layout inflated in OnCreate. An overriding layout must supply views with the
        /// same ids, because every lookup below expects them.
        /// </summary>
        public virtual int ResourceLayout { get; set; } = Resource.Layout.dialog_alert; 

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var dialogView = LayoutInflater.Inflate(ResourceLayout, null);

            _title = dialogView.FindViewById<TextView>(Resource.Id.tvTitle);
            _message = dialogView.FindViewById<TextView>(Resource.Id.tvBody);
            _button = dialogView.FindViewById<Button>(Resource.Id.btn_Action_One);
            _button2 = dialogView.FindViewById<Button>(Resource.Id.btn_Action_Two);
            _icon = dialogView.FindViewById<ImageView>(Resource.Id.iconTitle);

            _button.Text = ViewModel.ActionOneTitle;
            _button2.Text = ViewModel.ActionTwoTitle;
            // A button whose action type is Hidden is set to Gone, so it takes no room. Any other
            // action type shows it.
            _button.Visibility = ViewModel.AlertActionOneType == AlertActionType.Hidden ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;
            _button2.Visibility = ViewModel.AlertActionTwoType == AlertActionType.Hidden ? global::Android.Views.ViewStates.Gone : global::Android.Views.ViewStates.Visible;

            if (!string.IsNullOrEmpty(ViewModel.IconName))
            {
                // The drawable is looked up by name among this package's resources at run time, so
                // IconName must match a drawable resource name. An empty or null IconName hides
                // the icon instead.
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

            // The content is set only after every view is filled, so the dialog first appears with
            // its final texts.
            SetContentView(dialogView);

            // Each click is mapped to Unit and only dismisses the dialog. Neither button reports
            // which action was chosen.
            _button.Events().Click.Select( static a => Unit.Default  ).Subscribe((v) =>
            {
                Dismiss();

            }).DisposeWith(_disposable);

            _button2.Events().Click.Select( static a => Unit.Default  ).Subscribe((v) =>
            {
                Dismiss();

            }).DisposeWith(_disposable);

             

        }

        protected AlertPostCardDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected AlertPostCardDialog(Context context) : base(context)
        {
        }

        protected AlertPostCardDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        protected AlertPostCardDialog(Context context, int themeResId) : base(context, themeResId)
        {
        }

        /// <summary>
        /// This is the only public way to build the dialog with a view model. The protected
        /// constructors leave ViewModel unset.
        /// </summary>
        public AlertPostCardDialog(Context context, TAlertViewModel vm) : base(context)
        {
            ViewModel = vm;
         
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TAlertViewModel)value;
        }

        public override void Dismiss()
        {
            base.Dismiss();
            // Disposing after base.Dismiss tears down the click subscriptions once the dialog is
            // closed.
            _disposable.Dispose();
        }
    }
}
