/*
 * Binds each card of the change set to a row showing its thumbnail, recipient, creation date and a
 * check box. Once a row holder is activated with its card, the row's selection runs the card's
 * Click command. The check box mirrors the card's Selected flag, so the tick shown comes from the
 * view model. Thumbnails are requested through the LoadThumbnail callback the activity sets.
 */
using System.Reactive.Disposables.Fluent;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using DynamicData;
using Google.Android.Material.CheckBox;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension.Reactive;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;

// The cards ready to send, each ticked or not; a tap ticks or unticks it.
public class ReadyToSendAdapter(IObservable<IChangeSet<CardItemViewModel>> backingList) : FixReactiveRecyclerViewAdapter<CardItemViewModel>(backingList)
{
    /// <summary>
    /// Must be set before rows activate, because each holder calls it when it receives its card.
    /// </summary>
    public Action<CardItemViewModel, ImageView> LoadThumbnail { get; set; }

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        => new ReadyToSendViewHolder(LayoutInflater.FromContext(parent.Context)!.Inflate(Resource.Layout.cell_ready_to_send_card, parent, false)!, this);

    private class ReadyToSendViewHolder : ReactiveRecyclerViewViewHolder<CardItemViewModel>
    {
        private ImageView Thumbnail { get; }
        private TextView Recipient { get; }
        private TextView Date { get; }
        private MaterialCheckBox CheckBox { get; }

        public ReadyToSendViewHolder(View view, ReadyToSendAdapter adapter) : base(view)
        {
            Thumbnail = view.FindViewById<ImageView>(Resource.Id.ready_to_send_card_thumbnail)!;
            Recipient = view.FindViewById<TextView>(Resource.Id.ready_to_send_card_recipient)!;
            Date = view.FindViewById<TextView>(Resource.Id.ready_to_send_card_date)!;
            CheckBox = view.FindViewById<MaterialCheckBox>(Resource.Id.ready_to_send_card_select)!;

            this.WhenActivated(disposeBag =>
            {
                // Each firing of the holder's Selected observable runs the card's Click command.
                // The check box then follows vm.Selected rather than its own toggled state.
                Selected.InvokeCommand(ViewModel!.Click).DisposeWith(disposeBag);
                this.OneWayBind(ViewModel, vm => vm.Selected, v => v.CheckBox.Checked).DisposeWith(disposeBag);

                // Recipient and date are set once per activation, not bound, so later changes show
                // only when the holder is activated again.
                Recipient.Text = ViewModel!.RecipientName;
                Date.Text = ViewModel.CreateDateString;
                adapter.LoadThumbnail(ViewModel, Thumbnail);
            });
        }
    }
}
