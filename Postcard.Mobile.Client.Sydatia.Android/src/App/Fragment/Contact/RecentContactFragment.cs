/*
 * Shows a recently used contact as a tappable cell with its initials and full name, bound to a
 * RecentContactViewModel. OnCreateView inflates the view and caches its text views. Bindings are
 * registered in OnViewCreated only when ViewModel was already set, and they are disposed on
 * deactivation. There is no button: tapping anywhere on the cell invokes Send.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Contact;

public class RecentContactFragment : ReactiveFragment<RecentContactViewModel>
{
    private TextView? _initialsTextView;
    private TextView? _fullNameTextView;
    
    public override View? OnCreateView(
        LayoutInflater inflater,
        ViewGroup? container,
        Bundle? savedInstanceState)
    {
        var view = inflater.Inflate(Resource.Layout.cell_contact_recent, container, false);
        // Fails fast with ArgumentNullException if inflation yields null, so the lookups below can
        // use view without a null-forgiving operator.
        ArgumentNullException.ThrowIfNull(view);

        _initialsTextView = view.FindViewById<TextView>(Resource.Id.cell_contact_recent_textViewInitials);
        _fullNameTextView = view.FindViewById<TextView>(Resource.Id.cell_contact_recent_textViewFullname);
        
        return view;
    }
    
    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (ViewModel is not null)
        {
            SetupBindings();
        }
    }
    
    private void SetupBindings()
    {
        this.WhenActivated(disposeBag =>
        {
            this.OneWayBind(
                    ViewModel,
                    vm => vm!.FullName,
                    v => v._fullNameTextView!.Text)
                .DisposeWith(disposeBag);

            this.OneWayBind(
                    ViewModel,
                    vm => vm!.Initials,
                    v => v._initialsTextView!.Text)
                .DisposeWith(disposeBag);

            // Each click on the fragment's root view becomes a Unit and runs Send; InvokeCommand
            // skips clicks while the command cannot execute.
            this.View!.Events().Click
                .ToUnit()
                .InvokeCommand(ViewModel!.Send)
                .DisposeWith(disposeBag);
        });
    }
}
