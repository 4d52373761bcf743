/*
 * Flattens card sections into one list of plain objects: each non-empty section contributes its
 * title string, then its cards. Each item's runtime type picks the view type and holder. Strings
 * bind as section headers, and CardItemViewModel items bind as card rows. Card thumbnails load
 * through the LoadThumbnail callback set by the owning activity.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.List;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;

// The history's list: each section that holds cards, its title then its cards.
public class HistoryAdapter : ListAdapter<object>
{
    private const int SectionViewType = 0;
    private const int CardViewType = 1;

    /// <summary>
    /// Must be set before any card row binds, because OnBindViewHolder calls it without a null
    /// check.
    /// </summary>
    public Action<CardItemViewModel, ImageView> LoadThumbnail { get; set; }

    public void SetSections(IEnumerable<CardItemSectionViewModel> sections)
        => Items = sections.Where(s => s.Cards.Count > 0).SelectMany(s => s.Cards.Cast<object>().Prepend(s.Title)).ToList();

    public override int GetItemViewType(int position) => Items[position] is CardItemViewModel ? CardViewType : SectionViewType;

    public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
    {
        // Every item that is not a card is a section title string.
        if (Items[position] is not CardItemViewModel card)
        {
            ((SectionViewHolder)holder).Title.Text = (string)Items[position];
            return;
        }

        // Base binding runs for card rows only, not for titles.
        base.OnBindViewHolder(holder, position);
        var h = (CardViewHolder)holder;
        h.Recipient.Text = card.RecipientName;
        // A card without an order shows its creation date; an ordered card shows its order date.
        h.Date.Text = card.OrderId == null ? card.CreateDateString : card.OrderedDateString;
        LoadThumbnail(card, h.Thumbnail);
    }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        => viewType == CardViewType
            ? new CardViewHolder(CreateView(parent, Resource.Layout.cell_history_card))
            : new SectionViewHolder(CreateView(parent, Resource.Layout.cell_history_section));

    private class SectionViewHolder(View itemView) : RecyclerView.ViewHolder(itemView)
    {
        public TextView Title { get; } = itemView.FindViewById<TextView>(Resource.Id.history_section_title)!;
    }

    private class CardViewHolder(View itemView) : RecyclerView.ViewHolder(itemView)
    {
        public ImageView Thumbnail { get; } = itemView.FindViewById<ImageView>(Resource.Id.history_card_thumbnail)!;
        public TextView Recipient { get; } = itemView.FindViewById<TextView>(Resource.Id.history_card_recipient)!;
        public TextView Date { get; } = itemView.FindViewById<TextView>(Resource.Id.history_card_date)!;
    }
}
