/*
 * Extends the contact row with a checkbox tied both ways to the item's Selected flag, and lets a
 * tap anywhere on the row toggle it. Base ContactViewHolder still handles the name, address, edit
 * button and long press. All subscriptions belong to the activation scope and are disposed
 * together when the holder deactivates.
 */
using System;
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
using Google.Android.Material.CheckBox;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using ReactiveUI;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI.AndroidX;
using Postcard.Mobile.Tools.Extension;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts.ListComponent;

public class ContactSelectableViewHolder : ContactViewHolder
{
    private MaterialCheckBox CheckBox { get; set; }

    public ContactSelectableViewHolder(View view) : base(view)
    {
        CheckBox = view.FindViewById<MaterialCheckBox>(Resource.Id.contact_select)!;

        this.WhenActivated(disposeBag =>
        {
            // View model to checkbox: the flag is wrapped, then unwrapped on the main thread.
            // Setting Checked raises CheckedChange, which writes the same value straight back to
            // the view model.
            this.WhenAnyValue(holder => holder.ViewModel.Selected)
                .Select(selected => new ValueWrapper<bool>(selected))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => CheckBox.Checked = x.Check)
                .DisposeWith(disposeBag);

            // Checkbox to view model: a user tick updates Selected directly.
            CheckBox.Events()
                .CheckedChange
                .Subscribe(args => ViewModel.Selected = args.IsChecked)
                .DisposeWith(disposeBag);

            // Selected here is the holder's row-tap stream, not the view model flag; each tap
            // inverts the flag, and the binding above then re-ticks the checkbox.
            Selected.Subscribe(args => ViewModel!.Selected = !ViewModel.Selected)
                .DisposeWith(disposeBag);
        });
    }
}
