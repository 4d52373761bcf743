/*
 * Runs the view model's resend command automatically whenever the view model reports itself
 * active. The command is never triggered by a button; it is triggered by the reactive pipeline set
 * up when the fragment is activated, and that pipeline is torn down again on deactivation.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using ReactiveUI;
using ReactiveUI.AndroidX;
using Postcard.Mobile.Client.Sydatia.Core;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
   public class PostcardResendFragment : ReactiveFragment<PostcardResendViewModel>
   {
      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         var view = inflater.Inflate(Resource.Layout.fragment_postcard_resend, container, false);

         // Everything added to disposeBag is disposed when the fragment deactivates, so the resend
         // trigger only fires while the fragment is activated.
         this.WhenActivated(disposeBag =>
         {
            // WhenAnyValue emits the current value immediately, so if IsActive is already true at
            // activation the resend runs at once; false values are dropped, and only true values
            // reach the command.
            this.ViewModel.WhenAnyValue(vm => vm.IsActive)
               .Where(active => active)
               .ToUnit()
               .InvokeCommand(this, f => f.ViewModel.ResendCardCommand)
               .DisposeWith(disposeBag);
         });

         return view;
      }
   }
}
