/*
 * Wires the verso screen's message tile, recipients tile and send button to view-model commands,
 * and keeps the two tile labels in sync with titles held on the parent view model. The views are
 * looked up once at inflation, and the command and title bindings exist only while the fragment is
 * activated.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.OS;
using Android.Text;
using Android.Widget;
using Android.Views;
using Bumptech.Glide;
using ReactiveUI;
using ReactiveUI.AndroidX;
using AndroidX.ConstraintLayout.Widget;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
   public class PostcardVersoFragment : ReactiveFragment<PostcardVersoViewModel>
   {
      /// <summary>
      /// The two ConstraintLayouts act as tappable areas for their commands, while the TextViews
      /// inside them show the current titles.
      /// </summary>
      private ConstraintLayout _message { get; set; }
      private TextView _messageText { get; set; }
      private ConstraintLayout _recipients { get; set; }
      private TextView _recipientsText { get; set; }
      private Button _send { get; set; }

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         var view = inflater.Inflate(Resource.Layout.fragment_postcard_verso, container, false);

         _message = view.FindViewById<ConstraintLayout>(Resource.Id.message);
         _messageText = view.FindViewById<TextView>(Resource.Id.messageText);
         _recipients = view.FindViewById<ConstraintLayout>(Resource.Id.recipients);
         _recipientsText = view.FindViewById<TextView>(Resource.Id.recipientsText);
         _send = view.FindViewById<Button>(Resource.Id.sendButton);
         // The send label is set once here rather than bound, so later changes to the localized
         // text are not shown; ViewModel and its Parent must already be set before this runs.
         _send.Text = ViewModel.Parent.LocalizedModel.Send;

         this.WhenActivated(disposeBag =>
         {
            // Each binding makes a tap on the given view execute the command; all bindings are
            // released through disposeBag on deactivation.
            this.BindCommand(ViewModel, vm => vm.AddMessageCommand, view => view._message)
               .DisposeWith(disposeBag);

            this.BindCommand(ViewModel, vm => vm.AddRecipientCommand, view => view._recipients)
               .DisposeWith(disposeBag);

            this.BindCommand(ViewModel, vm => vm.SendCommand, view => view._send)
               .DisposeWith(disposeBag);

            // The property chain re-emits if ViewModel or Parent is replaced, and ObserveOn moves
            // updates to the main thread because Android views may only be changed there.
            this.WhenAnyValue(vc => vc.ViewModel.Parent.AddRecipientButtonTitle)
               .ObserveOn(RxApp.MainThreadScheduler)
               .BindTo(this, v => v._recipientsText.Text)
               .DisposeWith(disposeBag);

            this.WhenAnyValue(vc => vc.ViewModel.Parent.AddMessageButtonTitle)
               .ObserveOn(RxApp.MainThreadScheduler)
               .BindTo(this, v => v._messageText.Text)
               .DisposeWith(disposeBag);
         });

         return view;
      }
   }
}
