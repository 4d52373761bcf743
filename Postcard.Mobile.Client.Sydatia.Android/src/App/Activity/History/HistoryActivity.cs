/*
 * Lists the account's cards in a RecyclerView through HistoryAdapter, which flattens the view
 * model's sections into titles and cards. Each resume asks the controller for the cards and
 * whether several are ready to send. The controller calls OnRefreshList to push the sections into
 * the adapter and toggle the empty view. Tapping a card stores it in MenuCard and opens a bottom
 * sheet whose item ids are CardClickAction values. The choice goes to the card click command, and
 * the controller answers through EditCard, SendCard or ReSendCard. A thumbnail loads from its file
 * if that exists; otherwise the controller generates it and calls RefreshItemAtIndex.
 */
using System.Drawing;
using Android.Graphics;
using System.Reactive.Disposables.Fluent;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AsyncAwaitBestPractices;
using Bumptech.Glide;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using ReactiveMarbles.ObservableEvents;
using Color = Android.Graphics.Color;
using File = Java.IO.File;
using Uri = Android.Net.Uri;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;

// The history tab: the cards pending, then the cards sent; a card's menu edits, sends, sends again or deletes it.
[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class HistoryActivity : TabBarActivity<CardsHistoryViewModel, HistoryLocalizedModel, CardsHistoryCrossController>, IHistoryCrossControllerDelegate, IMenuBottomSheetDialogFragmentDelegate
{
    private RecyclerView RecyclerView { get; set; }
    private HistoryAdapter Adapter { get; set; }
    private View ReadyToSend { get; set; }
    private TextView ReadyToSendLabel { get; set; }
    private Button ReadyToSendButton { get; set; }
    private View NoHistory { get; set; }
    /// <summary>
    /// The card whose menu is open. OnMenuBottomSheetDialogItemClick reads it, so ShowCardMenu sets
    /// it before the sheet is shown.
    /// </summary>
    private CardItemViewModel MenuCard { get; set; }

    /// <summary>
    /// Resolved from the service locator on every access, not kept.
    /// </summary>
    private CardItemCrossController CardItemController => ServiceLocator.Current.GetService<CardItemCrossController>()!;
    private ICardRatio CardRatio => ServiceLocator.Current.GetService<ICardRatio>()!;

    protected override int GetSelectedItems() => Resource.Id.NavHistory;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        Controller.Delegate = this;

        SetContentView(Resource.Layout.activity_history);
        RecyclerView = FindViewById<RecyclerView>(Resource.Id.history_recyclerView)!;
        ReadyToSend = FindViewById(Resource.Id.history_ready_to_send)!;
        ReadyToSendLabel = FindViewById<TextView>(Resource.Id.history_ready_to_send_label)!;
        ReadyToSendButton = FindViewById<Button>(Resource.Id.history_ready_to_send_button)!;
        NoHistory = FindViewById(Resource.Id.history_no_history)!;
        SupportActionBar!.Title = LocalizeModel.Title;
        ReadyToSendButton.Text = LocalizeModel.ReadyToSendMultipleCardsButton;
        FindViewById<TextView>(Resource.Id.history_no_history_title)!.Text = LocalizeModel.NoHistoryTitle;
        FindViewById<TextView>(Resource.Id.history_no_history_description)!.Text = LocalizeModel.NoHistoryMessage;

        RecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });
        // The adapter holds no items until OnRefreshList calls SetSections. Card thumbnails are
        // loaded through this activity's LoadThumbnail.
        Adapter = new HistoryAdapter { LoadThumbnail = LoadThumbnail };
        // The position indexes the adapter's flat list of titles and cards, not the view model's
        // sections.
        Adapter.ItemClicked += (sender, args) => ShowCardMenu((CardItemViewModel)Adapter.Items[args.GetPosition(RecyclerView)]);
        RecyclerView.SetAdapter(Adapter);

        this.WhenActivated(disposeBag =>
        {
            // The ready-to-send bar is Gone, taking no space, unless several cards are ready.
            this.OneWayBind(ViewModel, vm => vm.HasMultipleCardsReadyToSend, v => v.ReadyToSend.Visibility, has => has ? ViewStates.Visible : ViewStates.Gone).DisposeWith(disposeBag);
            this.OneWayBind(ViewModel, vm => vm.ReadyToSendMultipleCardTextLabel, v => v.ReadyToSendLabel.Text).DisposeWith(disposeBag);
            ReadyToSendButton.Events().Click.Subscribe(_ => ApplicationNavigationService.OpenReadyToSend(this)).DisposeWith(disposeBag);
        });
    }

    protected override void OnResume()
    {
        base.OnResume();
        // Both requests start on every resume without awaiting, so coming back from another screen
        // reloads the list. Their results arrive through delegate calls such as OnRefreshList.
        Controller.GetCardsAsync().SafeFireAndForget();
        Controller.CheckHasMultipleReadyCardsToSendAsync().SafeFireAndForget();
    }

    // A pending card is sent, edited or deleted; a sent one is sent again or deleted.
    private void ShowCardMenu(CardItemViewModel card)
    {
        MenuCard = card;
        var actions = card.OrderId == null
            ? new[] { (CardClickAction.Send, LocalizeModel.ActionSendCard), (CardClickAction.Edit, LocalizeModel.ActionEditCard), (CardClickAction.Delete, LocalizeModel.ActionDeleteCard) }
            : new[] { (CardClickAction.ReSend, LocalizeModel.ActionResendCard), (CardClickAction.Delete, LocalizeModel.ActionDeleteCard) };
        // Each menu item's Id is the action's integer value, which
        // OnMenuBottomSheetDialogItemClick casts back to CardClickAction.
        var menu = MenuBottomSheetDialogFragment.Instantiate(this, nameof(MenuBottomSheetDialogFragment), actions.Select(a => new MenuItemViewModel { Id = (int)a.Item1, Label = a.Item2 }).ToList());
        menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
    }

    // Sending again takes the card's order, the other actions the card.
    public void OnMenuBottomSheetDialogItemClick(int id)
    {
        var action = (CardClickAction)id;
        // ReSend passes the order id, which only an ordered card has; every other action passes
        // the card id. For example, choosing ReSend on a card with Id 7 and OrderId 42 executes
        // the command with (42, ReSend).
        ViewModel.CardClickCommand.Execute(Tuple.Create(action == CardClickAction.ReSend ? MenuCard.OrderId!.Value : MenuCard.Id, action)).Subscribe();
    }

    /// <summary>
    /// Called by the adapter while it binds a row. It returns to the adapter at the first await and
    /// finishes later.
    /// </summary>
    private async void LoadThumbnail(CardItemViewModel card, ImageView thumbnail)
    {
        var path = await CardItemController.GetThumbnailFilePathAsync(card);
        if (System.IO.File.Exists(path))
        {
            // Glide loads the file into the view asynchronously.
            Glide.With(this).Load(Uri.FromFile(new File(path))).Into(thumbnail);
            return;
        }

        // The pending cards are the first section, the sent ones the second.
        var section = card.OrderId == null ? 0 : 1;
        // The row is the card's position inside its own section, found by Id. The controller later
        // hands this section and row back to RefreshItemAtIndex. For example, the third sent card
        // gives section 1, row 2.
        Controller.GenerateThumbnailForCardAsync(card.Id, section, ViewModel.Sections[section].Cards.FindIndex(c => c.Id == card.Id), new PhotoEditor()).SafeFireAndForget();
    }

    public void EditCard(int id) => ApplicationNavigationService.OpenSendCard(this, new PostcardCardEditViewModel { CardId = id });

    public void SendCard(int id) => ApplicationNavigationService.OpenUpload(this, new UploadViewModel { CardIds = new List<int> { id } });

    public void ReSendCard(int orderId) => ApplicationNavigationService.OpenSendCard(this, new PostcardCardResendViewModel { OrderId = orderId });

    public void Cancel() => Finish();

    public void OnRefreshList()
    {
        Adapter.SetSections(ViewModel.Sections);
        NoHistory.Visibility = ViewModel.IsEmptyList() ? ViewStates.Visible : ViewStates.Gone;
    }

    /// <summary>
    /// A plain white bitmap of the thumbnail size, returned to the controller as an image source.
    /// </summary>
    public IImageSource GetDrawerImageSource() => Bitmaps.WithColor(GetThumbnailSize(), Color.White).ToImageSource();

    /// <summary>
    /// Writes the generated thumbnail to path. The task completes when compression is done.
    /// </summary>
    public Task OnThumbnailImageGeneratedAsync(IBitmap thumbnailImage, string path) => thumbnailImage.CompressAsync(path);

    /// <summary>
    /// Maps the controller's section and row to the adapter's flat position by card Id, because
    /// section titles shift positions. For example, with two pending cards and one sent, the
    /// pending title sits at 0, the cards at 1 and 2, and the sent title at 3, so section 1, row 0
    /// becomes position 4.
    /// </summary>
    public void RefreshItemAtIndex(int section, int row)
    {
        var id = ViewModel.Sections[section].Cards[row].Id;
        Adapter.NotifyItemChanged(Adapter.Items.IndexOf(Adapter.Items.OfType<CardItemViewModel>().First(c => c.Id == id)));
    }

    /// <summary>
    /// The default thumbnail size, truncated to whole pixels: 120.7 by 80.9 gives 120 by 80.
    /// </summary>
    public Size GetThumbnailSize()
    {
        var size = CardRatio.GetDefaultSizeForThumbnailCard();
        return new Size((int)size.Width, (int)size.Height);
    }

    public void OnDownloadCardDetailsError(string error)
        => AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(SupportFragmentManager, new AlertViewModel { Message = error, AlertActionOneType = AlertActionType.Ok });
}
