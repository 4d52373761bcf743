/*
 * Bridges RecyclerView's holder callbacks to abstract overloads typed on IBindedViewHolder. A
 * subclass creates and binds holders through that interface, while the base adapter still deals in
 * plain RecyclerView.ViewHolder instances.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Media;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public abstract class BindedObservableAdapter : RecyclerView.Adapter
{
    public abstract IBindedViewHolder OnCreateBindedViewHolder(ViewGroup parent, int viewType);
    public abstract void OnBindViewHolder(IBindedViewHolder holder, int position);

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        // The created holder must also derive from RecyclerView.ViewHolder, or this cast throws
        // InvalidCastException.
        return (RecyclerView.ViewHolder)OnCreateBindedViewHolder(parent, viewType);
    }
    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        var castedHolder = holder as IBindedViewHolder;
        OnBindViewHolder(castedHolder, position);
    }
}
