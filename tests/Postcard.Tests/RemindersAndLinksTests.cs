/*
 * Drives the app's Android activities on an emulated phone, backed by the server state of
 * AppServerFixture. The constructor routes the video host to the local server through
 * WebView.Hosts, which is static and shared. Dispose undoes that mapping, clears the moved clock
 * and the contacts file, and only then runs the inherited cleanup. The helpers walk the taps from
 * launch to the recipients screen and through the contact form. The tests then move the clock, tap
 * notifications, pick address-book entries, open links and feed QR pictures to the camera.
 */
using Android.App;
using Android.Widget;
using Device;
using Google.Android.Material.TextField;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Link;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.VideoWebView;
using PostcardServer;
using SkiaSharp;
using System.Runtime.InteropServices;
using ZXing;
using ZXing.Common;
using Android.Webkit;
using L = Postcard.Mobile.Client.LocalizedStrings;
using Xunit;

namespace Postcard.Tests;

/// <summary>Birthday reminders, the phone's contacts, app links and the videos of QR codes, as a person meets them on the device: the phone's clock moved with `date`, a notification tapped, a contact picked, an address opened, a code photographed.</summary>
public sealed class RemindersAndLinksTests : PhoneTests, IDisposable
{
    private readonly ServerState server;
    /// <summary>
    /// Kept in a field so Dispose can reset ContactsFile on whichever phone a test launched.
    /// </summary>
    private Phone phone;

    // The video site the cards' QR codes name is, for the phone, the replacement server.
    public RemindersAndLinksTests(AppServerFixture fixture)
    {
        server = fixture.State;
        WebView.Hosts["v-sydatia.be"] = "127.0.0.1:5080";
    }

    /// <summary>
    /// The shared static state is reset before the inherited Dispose runs, so later tests start
    /// with the real clock and no host mapping.
    /// </summary>
    void IDisposable.Dispose()
    {
        WebView.Hosts.Remove("v-sydatia.be");
        ActivityThread.SetClock(null);
        if (phone != null)
        {
            phone.ContactsFile = null;
        }

        Dispose();
    }

    // Home, a photo card turned to its back (no video), then its recipients.
    private Phone OpenRecipients(string contacts = null)
    {
        // Stored in the field as well as returned, so Dispose can find the phone even when a
        // caller keeps only a local copy.
        phone = Launch();
        if (contacts != null)
        {
            // The contacts file is written before any tap, so it is already there when the address
            // book is opened.
            phone.ContactsFile = Path.Combine(Folder, "contacts.json");
            File.WriteAllText(phone.ContactsFile, contacts);
        }

        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard");
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("recipients");
        phone.Tap("addContact");
        return phone;
    }

    // Jane Roe through the contact form, with the birthday given (month and day) when there is one.
    private Phone EnterJaneRoe(DateTime? birthday)
    {
        // This local shadows the field, but OpenRecipients has already set the field to the same
        // phone.
        var phone = OpenRecipients();
        phone.Tap("Enter manually");
        foreach (var (field, value) in new[] { ("input_firstname", "Jane"), ("input_lastname", "Roe"), ("input_street", "Rue Neuve"), ("input_number", "1") })
        {
            phone.Type(field, value);
        }

        phone.Tap("input_city");
        // The city is chosen from the list the field opens, not typed.
        phone.Tap("BRUXELLES");

        // Only the month and the day are entered; no year is typed.
        if (birthday is { } date)
        {
            phone.Tap("input_birthdate");
            phone.Type("month", date.Month.ToString());
            phone.Type("day", date.Day.ToString());
            phone.Tap("birthday_button");
        }

        phone.Tap("btn_confirm");
        // Landing back on the contact list is the sign that the form was accepted.
        Assert.IsType<ContactListActivity>(phone.Activity);
        return phone;
    }

    private static string Field(Phone phone, string id) => phone.Find<TextInputLayout>(id).EditText.Text;

    [Fact]
    public void BirthdayReminder_AWeekBefore_PostsANotification_ThatOpensHomeOnTheBirthdayCards()
    {
        // The birthday is 30 days ahead, so a week before falls on day 23. At 23:00 on day 22
        // nothing is posted. At 23:00 on day 23 exactly one notification is posted.
        var phone = EnterJaneRoe(DateTime.Today.AddDays(30));

        phone.SetClock(DateTime.Today.AddDays(22).AddHours(23));
        Assert.Empty(ActivityThread.Notifications);
        phone.SetClock(DateTime.Today.AddDays(23).AddHours(23));
        Assert.Contains("Jane Roe", Assert.Single(ActivityThread.Notifications).Text);
        phone.TapNotification(1);

        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.Equal("Birthday of Jane Roe", phone.Find<TextView>("cellHome_textViewTitle").Text);
        // Tapping the notification also removes it.
        Assert.Empty(ActivityThread.Notifications);
    }

    [Fact]
    public void Contact_WithoutABirthday_GetsNoReminder()
    {
        var phone = EnterJaneRoe(null);

        // 400 days is more than a year, so every day of the year passes without a reminder.
        phone.SetClock(DateTime.Today.AddDays(400));

        Assert.Empty(ActivityThread.Notifications);
    }

    [Fact]
    public void PhoneContact_Picked_PrefillsTheContactForm()
    {
        // The street "Rue Neuve 1" is expected to be split into "Rue Neuve" and "1". The company
        // is expected in the extra field.
        var phone = OpenRecipients("""[{ "firstName": "Jane", "lastName": "Roe", "company": "Roe & Co", "addresses": [{ "street": "Rue Neuve 1", "city": "Bruxelles", "postcode": "1000", "country": "Belgium" }] }]""");
        phone.Tap("From address book");
        Assert.Contains("1 Jane Roe", phone.Screen());

        phone.Pick(1);

        Assert.IsType<CreateContactAddress>(phone.Activity);
        Assert.Equal(("Jane", "Roe", "Roe & Co"), (Field(phone, "input_firstname"), Field(phone, "input_lastname"), Field(phone, "input_extra")));
        Assert.Equal(("Rue Neuve", "1", "1000", "Belgium"), (Field(phone, "input_street"), Field(phone, "input_number"), Field(phone, "input_postal_code"), Field(phone, "input_country")));
    }

    [Fact]
    public void PhoneContact_WithoutAnAddress_LeavesTheAddressToThePerson()
    {
        // A contact with only a single name has it split at the space into first and last name.
        var phone = OpenRecipients("""[{ "name": "Max Mustermann" }]""");
        phone.Tap("From address book");
        phone.Pick(1);
        Assert.Equal(("Max", "Mustermann", string.Empty), (Field(phone, "input_firstname"), Field(phone, "input_lastname"), Field(phone, "input_street")));

        // Confirming with an empty street keeps the form open and sets an error on that field.
        phone.Tap("btn_confirm");

        Assert.IsType<CreateContactAddress>(phone.Activity);
        Assert.NotNull(phone.Find<TextInputLayout>("input_street").EditText.Error);
    }

    [Fact]
    public void AppLink_Home_OpensHomeInPlaceOfTheCard()
    {
        phone = Launch();
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard");

        phone.Open("be.sydatia.mobilepostcard://link/home");

        // Opening the home link while a card is on screen leaves Home as the only activity.
        Assert.IsType<HomeActivity>(Assert.Single(ActivityThread.Activities));
    }

    [Fact]
    public void AppLink_TheHandlerDoesNotKnow_LeavesTheAppWhereItWas()
    {
        phone = Launch();
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard");

        phone.Open("be.sydatia.mobilepostcard://link/nowhere");

        Assert.IsType<PostcardActivity>(phone.Activity);
        // An unknown link path leaves the card screen, and no link activity stays open.
        Assert.DoesNotContain(ActivityThread.Activities, a => a is DeeplinkActivity);
    }

    // A video uploaded to the server (with a card), whose page the video site shows.
    private int UploadedVideo()
    {
        // The id is taken and the video stored under the same lock the server state uses, so no
        // other holder of that lock sees an id without its video.
        lock (server.Lock)
        {
            var video = new Video { Id = server.NextId(), FileName = "trimmedVideo.mov", Bytes = new byte[] { 0, 0, 0, 24 } };
            server.Videos[video.Id] = video;
            return video.Id;
        }
    }

    // A picture of a QR code holding the text.
    private string QRCode(string text)
    {
        // A 240 by 240 pixel QR code encoding the given text.
        var code = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 240, Height = 240 } }.Write(text);
        // Bgra8888 uses four bytes per pixel, so a 240 by 240 bitmap holds 230,400 bytes. The
        // pixels are copied straight from the writer into it.
        using var bitmap = new SKBitmap(new SKImageInfo(code.Width, code.Height, SKColorType.Bgra8888));
        Marshal.Copy(code.Pixels, 0, bitmap.GetPixels(), code.Pixels.Length);
        var path = System.IO.Path.Combine(Folder, $"qrcode-{Guid.NewGuid():N}.png");
        using var file = File.Create(path);
        bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
        return path;
    }

    [Fact]
    public void QRCode_OfACardsVideo_OpensItsPage_AndAnotherCodeIsRefused()
    {
        var id = UploadedVideo();
        phone = Launch();
        phone.Tap("splash_skip_button");
        phone.Open("be.sydatia.mobilepostcard://link/scan");

        phone.Tap("qrcode_scan");
        // A code naming another host is refused with the wrong-code message.
        phone.Camera(QRCode("http://example.org/42"));
        Assert.Equal(L.qrcode_scan_wrong, phone.Find<TextView>("qrcode_error").Text);

        phone.Tap("qrcode_scan");
        // A code pointing to the video host opens the page the local server serves for that id.
        phone.Camera(QRCode($"http://v-sydatia.be/{id}"));
        Assert.IsType<VideoWebviewActivity>(phone.Activity);
        Assert.Equal($"Video {id}", phone.Find<WebView>("webview").Page.Heading);
    }

    [Fact]
    public void AppLink_Video_OpensTheVideoPageItTargets()
    {
        var id = UploadedVideo();
        phone = Launch();
        phone.Tap("splash_skip_button");

        // The app link is given together with the web address of the same video.
        phone.Open($"be.sydatia.mobilepostcard://video/{id}", $"http://v-sydatia.be/{id}");

        Assert.IsType<VideoWebviewActivity>(phone.Activity);
        Assert.Equal($"Video {id}", phone.Find<WebView>("webview").Page.Heading);
        Assert.Empty(phone.Crashes);
    }
}
