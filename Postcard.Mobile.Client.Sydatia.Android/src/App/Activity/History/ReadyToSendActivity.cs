/*
 * Shows the view model's cards in a ReadyToSendAdapter fed from a change set of ViewModel.Cards,
 * so additions and removals in that collection update the list. The toolbar title follows the view
 * model's title. The send button is enabled only while there are ids to send, and a tap runs the
 * send command. The controller answers with SendCards, which opens the upload screen for those
 * ids. A thumbnail comes from its file when present; otherwise the controller generates it for the
 * card's row and calls RefreshItemAtIndex with that row.
 */
using System.Drawing;
using Android.Graphics;
using System.Reactive.Disposables.Fluent;
using AndroidX.RecyclerView.Widget;
using AsyncAwaitBestPractices;
using Bumptech.Glide;
using DynamicData.Binding;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.History;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using Postcard.Mobile.Client.Sydatia.Core.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.History;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.History;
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

// The cards that have their recipients, to tick and send together.
[Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class ReadyToSendActivity : ToolbarActivity<ReadyToSendViewModel, ReadyToSendLocalizedModel, ReadyToSendCrossController>, IReadyToSendCrossControllerDelegate
{
    private RecyclerView RecyclerView { get; set; }
    private ReadyToSendAdapter Adapter { get; set; }
    private Button SendButton { get; set; }

    private CardItemCrossController CardItemController => ServiceLocator.Current.GetService<CardItemCrossController>()!;
    private ICardRatio CardRatio => ServiceLocator.Current.GetService<ICardRatio>()!;

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        // Set before activation, so the controller's callbacks reach this activity.
        Controller.Delegate = this;

        SetContentView(Resource.Layout.activity_ready_to_send);
        RecyclerView = FindViewById<RecyclerView>(Resource.Id.ready_to_send_recyclerView)!;
        SendButton = FindViewById<Button>(Resource.Id.ready_to_send_button)!;
        FindViewById<TextView>(Resource.Id.ready_to_send_section_title)!.Text = LocalizeModel.ReadyToSendSectionTitle;
        SendButton.Text = LocalizeModel.Send;
        RecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });

        this.WhenActivated(disposeBag =>
        {
            // Built on each activation from ViewModel.Cards, so the list follows the view model's
            // current collection.
            Adapter = new ReadyToSendAdapter(ViewModel.Cards.ToObservableChangeSet()) { LoadThumbnail = LoadThumbnail };
            RecyclerView.SetAdapter(Adapter);

            // The toolbar title is rewritten each time the view model's Title changes.
            this.WhenAnyValue(v => v.ViewModel.Title).Subscribe(title => SupportActionBar!.Title = title).DisposeWith(disposeBag);
            // The send button is enabled only while HasIdsToSend is true.
            this.OneWayBind(ViewModel, vm => vm.HasIdsToSend, v => v.SendButton.Enabled).DisposeWith(disposeBag);
            SendButton.Events().Click.ToUnit().InvokeCommand(ViewModel.SendCardsCommand).DisposeWith(disposeBag);
        });
    }

    private async void LoadThumbnail(CardItemViewModel card, ImageView thumbnail)
    {
        var path = await CardItemController.GetThumbnailFilePathAsync(card);
        if (System.IO.File.Exists(path))
        {
            Glide.With(this).Load(Uri.FromFile(new File(path))).Into(thumbnail);
            return;
        }

        // This screen has one list, so the row is the card's index in ViewModel.Cards. That index
        // is also the adapter position RefreshItemAtIndex notifies.
        Controller.GenerateThumbnailForCardAsync(card.Id, ViewModel.Cards.IndexOf(card), new PhotoEditor()).SafeFireAndForget();
    }

    /// <summary>
    /// The default thumbnail size, truncated to whole pixels.
    /// </summary>
    public Size GetThumbnailSize()
    {
        var size = CardRatio.GetDefaultSizeForThumbnailCard();
        return new Size((int)size.Width, (int)size.Height);
    }

    public IImageSource GetDrawerImageSource() => Bitmaps.WithColor(GetThumbnailSize(), Color.White).ToImageSource();

    public Task OnThumbnailImageGeneratedAsync(IBitmap thumbnailImage, string path) => thumbnailImage.CompressAsync(path);

    /// <summary>
    /// The row equals the adapter position because the adapter mirrors ViewModel.Cards one to one.
    /// </summary>
    public void RefreshItemAtIndex(int row) => Adapter.NotifyItemChanged(row);

    /// <summary>
    /// Finish is not called, so this screen stays under the upload screen.
    /// </summary>
    public void SendCards(List<int> ids) => ApplicationNavigationService.OpenUpload(this, new UploadViewModel { CardIds = ids });
}
