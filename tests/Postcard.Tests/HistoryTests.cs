using Android.Widget;
using Device;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Authentication;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.History;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using PostcardServer;
using Quaritro.Xamarin.CrossPlatform;
using SkiaSharp;
using Xunit;

namespace Postcard.Tests;

/// <summary>The history tab, as a person uses it on the device: the cards made and left unsent, the cards ready to send, the sent ones.</summary>
public class HistoryTests : PhoneTests, IDisposable
{
    private readonly string media;
    private readonly string loginHint = WebAuthenticator.LoginHint;
    private readonly ServerState server;

    public HistoryTests(AppServerFixture fixture)
    {
        server = fixture.State;
        media = Directory.CreateDirectory(Path.Combine(Folder, "media")).FullName;
        using var bitmap = new SKBitmap(900, 600);
        bitmap.Erase(SKColors.Orange);
        using var file = File.Create(Path.Combine(media, "orange.jpg"));
        bitmap.Encode(file, SKEncodedImageFormat.Jpeg, 90);
    }

    // The sign-in's login hint is static, and the server keeps its accounts for all the app's tests: both are put back.
    public new void Dispose()
    {
        WebAuthenticator.LoginHint = loginHint;
        lock (server.Lock)
        {
            server.Accounts.RemoveAll(a => a.Email == "ann@example.org");
            server.PingUsers.RemoveAll(p => p.Email == "ann@example.org");
        }

        base.Dispose();
    }

    private static ICardService Cards => ServiceLocator.Current.GetRequiredService<ICardService>();

    // A photo card made from Home and left for later (back, then "save it to send it later"), with John Doe added as its recipient when asked: its id.
    private static int LeaveACard(Phone phone, bool withJohn = false)
    {
        phone.Tap("cellHomeCard_buttonSendCard");
        phone.Tap("go_previous");
        phone.Tap("btn_Action_Two");
        phone.TapItem("recyclerViewMediaStore", 2);
        var cardId = Assert.IsType<PostcardActivity>(phone.Activity).ViewModel.CardId!.Value;
        if (withJohn)
        {
            phone.Tap("go_next");
            phone.Tap("btn_Action_Two");
            phone.Tap("recipients");
            if (phone.Find<TextView>("contact_name") == null)
            {
                MakingAPostcardTests.EnterJohnDoe(phone);
            }
            else
            {
                phone.TapItem("recyclerView", 1);
            }

            phone.Tap("action_done");
        }

        phone.Back();
        phone.Tap("btn_Action_One");
        return cardId;
    }

    private Phone HistoryWithACard(out int cardId)
    {
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        cardId = LeaveACard(phone);
        phone.Tap("NavHistory");
        return phone;
    }

    [Fact]
    public void CardLeftUnsent_IsPending_AndEditingItOpensItInThePostcardScreens()
    {
        var phone = HistoryWithACard(out var cardId);
        Assert.Equal("Pending", phone.Find<TextView>("history_section_title").Text);
        Assert.Equal("No recipients", phone.Find<TextView>("history_card_recipient").Text);
        phone.TapItem("history_recyclerView", 2);
        phone.Tap("Edit card");

        var postcard = Assert.IsType<PostcardActivity>(phone.Activity);
        Assert.Equal((cardId, "Customise card"), (postcard.ViewModel.CardId, postcard.ViewModel.Title));
    }

    [Fact]
    public void PendingCard_Deleted_LeavesTheHistoryEmpty()
    {
        var phone = HistoryWithACard(out var cardId);
        phone.TapItem("history_recyclerView", 2);
        phone.Tap("Delete card");

        Assert.Equal("No cards yet", phone.Find<TextView>("history_no_history_title").Text);
        Assert.Null(Task.Run(() => Cards.FirstOrDefaultAsync(cardId)).Result);
    }

    // A card without recipients can't be sent: it opens in the editor instead.
    [Fact]
    public void SendingACardWithoutRecipients_OpensItInTheEditor()
    {
        var phone = HistoryWithACard(out var cardId);
        phone.TapItem("history_recyclerView", 2);
        phone.Tap("Send card");

        Assert.Equal(cardId, Assert.IsType<PostcardActivity>(phone.Activity).ViewModel.CardId);
    }

    [Fact]
    public void TwoCardsWithRecipients_AreReadyToSend_AndAreTickedTogether()
    {
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        LeaveACard(phone, withJohn: true);
        LeaveACard(phone, withJohn: true);
        LeaveACard(phone);
        phone.Tap("NavHistory");
        Assert.Equal("2 cards ready to send", phone.Find<TextView>("history_ready_to_send_label").Text);
        phone.Tap("history_ready_to_send_button");

        Assert.IsType<ReadyToSendActivity>(phone.Activity);
        Assert.Equal(new[] { "John Doe", "John Doe" }, phone.VisibleViews().Select(v => v.View).OfType<TextView>().Where(t => t.Id == Resource("ready_to_send_card_recipient")).Select(t => t.Text));
        Assert.False(phone.Find<Button>("ready_to_send_button").Enabled);
        phone.TapItem("ready_to_send_recyclerView", 1);
        phone.TapItem("ready_to_send_recyclerView", 2);
        Assert.Equal("2 cards selected", Assert.IsType<ReadyToSendActivity>(phone.Activity).SupportActionBar.Title);
        Assert.True(phone.Find<Button>("ready_to_send_button").Enabled);
    }

    // The paid end of an upload (the upload screens' part, stood in for here): Ann's order of John's card is paid on the server, and the app orders the card through its card service.
    // The sent card is sent again: the postcard screens open on its order, with the server's photo and message.
    [Fact]
    public void SentCard_SentAgain_OpensItsOrderInThePostcardScreens()
    {
        WebAuthenticator.LoginHint = "ann@example.org";
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        phone.Tap("NavMenu");
        phone.Tap("Sign in");
        phone.Tap("SignInButton");
        phone.Tap("level_0_checkbox");
        phone.Tap("consents_button");
        phone.Tap("NavHome");
        var cardId = LeaveACard(phone);
        var orderId = PaidOrder("Greetings from Brussels!");
        Task.Run(() => Cards.CardOrderedAsync(orderId, new List<int> { cardId })).Wait();
        phone.Tap("NavHistory");
        Assert.Equal("Sent", phone.Find<TextView>("history_section_title").Text);
        phone.TapItem("history_recyclerView", 2);
        phone.Tap("Send again");

        var postcard = Assert.IsType<PostcardActivity>(phone.Activity);
        Assert.Equal((orderId, "Customise card", "Greetings from Brussels!"), (postcard.ViewModel.OrderId, postcard.ViewModel.Title, postcard.ViewModel.Message));
    }

    // Signed out, the server gives no order: sending a card again goes back to the history.
    [Fact]
    public void SentCard_SentAgainSignedOut_StaysOnTheHistory()
    {
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        var cardId = LeaveACard(phone);
        Task.Run(() => Cards.CardOrderedAsync(42, new List<int> { cardId })).Wait();
        phone.Tap("NavHistory");
        phone.TapItem("history_recyclerView", 2);
        phone.Tap("Send again");

        Assert.IsType<HistoryActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }

    private int PaidOrder(string message)
    {
        lock (server.Lock)
        {
            var account = server.Accounts.Single(a => a.Email == "ann@example.org");
            var photo = new Photo(server.NextId(), account.Id, File.ReadAllBytes(Path.Combine(media, "orange.jpg")));
            server.Photos[photo.Id] = photo;
            var line = new Dictionary<string, string> { ["PhotoId"] = photo.Id.ToString(), ["Message"] = message, ["FirstName"] = "John", ["LastName"] = "Doe", ["StreetAndNumber"] = "Rue Neuve 1", ["ZipCode"] = "1000", ["City"] = "BRUXELLES", ["CountryCodeISO"] = "BE" };
            var order = new Order { Id = server.NextId(), AccountId = account.Id, Lines = new() { line } };
            server.Orders[order.Id] = order;
            server.MarkPaid(order.Id);
            return order.Id;
        }
    }
}
