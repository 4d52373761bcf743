/*
 * Selectable version of the contact list adapter, fed by the same kind of DynamicData change-set
 * stream. Rows use the contact_selectable_item_list layout, which must contain the contact_select
 * checkbox. Each row is wrapped in a ContactSelectableViewHolder, which keeps that checkbox and
 * the item's Selected flag in step.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using DynamicData;
using Google.Android.Material.CheckBox;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using ReactiveUI;
using ReactiveMarbles.ObservableEvents;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts.ListComponent;

public class ContactSelectableListAdapter(IObservable<DynamicData.IChangeSet<global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact.ContactItemViewModel>> backingList) : FixReactiveRecyclerViewAdapter<global::Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact.ContactItemViewModel>(backingList)
{
    /// <inheritdoc />
    public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType)
    {
        // Inflation needs a context, so a parent without one fails fast with
        // ArgumentNullException.
        ArgumentNullException.ThrowIfNull(parent.Context, "parent.Context");
        // attachToRoot is false because RecyclerView adds the row itself.
        var view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.contact_selectable_item_list, parent, false)!;
        return new ContactSelectableViewHolder(view);
    }
}
