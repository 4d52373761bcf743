/*
 * Shows each OverlaySubject's title in a row and marks the selected subject through the title
 * view's Activated state. Views are looked up once when a holder is created and refreshed on every
 * bind.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources.Overlay;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

public class OverlaySubjectAdapter : ListAdapter<OverlaySubject>
{
  private class SubjectViewHolder : RecyclerView.ViewHolder
  {
    public TextView TitleTextView { get; }

    public SubjectViewHolder(View itemView) : base(itemView)
    {
      TitleTextView = itemView.FindViewById<TextView>(Resource.Id.title)!;

      // Throws right away if the row layout lacks the title id.
      if (TitleTextView == null) throw new InvalidOperationException("No overlay subject found");
    }
  }
  
  public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
  {
    base.OnBindViewHolder(holder, position);
    var item = Items[position];
    var h = (SubjectViewHolder)holder;
    h.TitleTextView.Text = item.Title;
    // Activated is set on every bind, whether true or false, so a recycled row never keeps the
    // previous subject's selection.
    h.TitleTextView.Activated = item.Selected;
  }

  public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
  {
    return new SubjectViewHolder(CreateView(parent, Resource.Layout.adapter_overlay_title_item));
  }
}
