/*
 * Binds a contact row to its ContactItemViewModel: shows name, address and edit label, sends a
 * long press on the row to LongPress, and sends the edit button click, carrying the row's adapter
 * position, to Click. The texts are copied once each time the holder activates rather than
 * observed, so later view model changes appear only after reactivation.
 */
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using DynamicData;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveUI;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts.ListComponent;

public class ContactViewHolder : ReactiveRecyclerViewViewHolder<ContactItemViewModel>
{
    private TextView Address { get; set; }
    private Button Edit { get; set; }
    private TextView Name { get; set; }

    public ContactViewHolder(View view) : base(view)
    {
        Address = view.FindViewById<TextView>(Resource.Id.contact_address)!;
        Edit = view.FindViewById<Button>(Resource.Id.contact_edit)!;
        Name = view.FindViewById<TextView>(Resource.Id.contact_name)!;
        
        this.WhenActivated(disposeBag =>
        {
            // Any long click on the whole row runs LongPress with Unit, since that command takes
            // no argument.
            view.Events()
                .LongClick
                .Select(_ => Unit.Default)
                .InvokeCommand(this, vc => vc.ViewModel.LongPress)
                .DisposeWith(disposeBag);

            // The adapter position is read at click time, so it reflects the row's current place
            // in the list.
            Edit.Events()
                .Click
                .Select(args => AdapterPosition)
                .InvokeCommand(ViewModel, vm => vm.Click)
                .DisposeWith(disposeBag);

            // One-time copies of the current values, not bindings.
            Name.Text = ViewModel.FormattedName;
            Address.Text = ViewModel.FullAddress;
            Edit.Text = ViewModel.EditButtonTitle;
        });
    }
}
