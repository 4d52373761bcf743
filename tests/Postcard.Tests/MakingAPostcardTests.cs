/*
 * End-to-end tests that drive the app through the simulated Phone of the sign-in base class: each
 * launch reads a media folder of generated photos and videos, taps views by id or text, and
 * asserts on the screen, the activity's view model and services from the locator. The helpers
 * build on one another: OpenPhotoCard reaches the gallery, PhotoCardWithRedBluePhoto picks the red
 * and blue photo, and PhotoCardWithFilter and SendACard go on from there, the latter through
 * recipient entry and upload to the server's payment page. Photo and Video write the media files;
 * Duration probes a video through Run, which fails the test on a non-zero exit code.
 */
using System.Diagnostics;
using Android.App;
using Android.Graphics;
using Android.Widget;
using Device;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.SignIn;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Upload;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Webview;
using Postcard.Mobile.Client.Sydatia.Android.App.Video;
using Postcard.Mobile.Client.Sydatia.Core.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Helpers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard.Verso.Customization.Menu.Options.Models;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using SkiaSharp;
using Xunit;
using L = Postcard.Mobile.Client.LocalizedStrings;

namespace Postcard.Tests;

/// <summary>Making a postcard from Home, as a person does on the device, from a phone whose gallery holds a red and blue photo and a green one.</summary>
public class MakingAPostcardTests : SignInPhoneTests
{
    /// <summary>
    /// The folder is filled in the constructor, before any Launch, so the gallery finds both
    /// photos.
    /// </summary>
    private readonly string media;

    public MakingAPostcardTests(AppServerFixture fixture) : base(fixture)
    {
        media = Directory.CreateDirectory(System.IO.Path.Combine(Folder, "media")).FullName;
        // green.jpg is given a last-write time an hour later, so the newest-first gallery lists it
        // before red-blue.jpg.
        Photo("red-blue.jpg", SKColors.Red, SKColors.Blue, DateTime.Now.AddHours(-2));
        Photo("green.jpg", SKColors.Green, SKColors.Green, DateTime.Now.AddHours(-1));
    }

    /// <summary>
    /// Assert.IsType both checks and casts, so a test fails here if another activity is in front.
    /// </summary>
    private PostcardActivity Postcard(Phone phone) => Assert.IsType<PostcardActivity>(phone.Activity);

    // The photo card starts on customising; going back chooses its one-photo layout and opens the gallery (the video it then proposes is declined).
    private Phone OpenPhotoCard(Phone signedIn = null)
    {
        // A phone already signed in has left the splash screen, so it goes Home through the
        // navigation instead of skipping the splash.
        var phone = signedIn ?? Launch(media);
        phone.Tap(signedIn == null ? "splash_skip_button" : "NavHome");
        phone.Tap("cellHomeCard_buttonSendCard");
        phone.Tap("go_previous");
        phone.Tap("btn_Action_Two");
        return phone;
    }

    // The gallery lists its "Photo" import first, then the phone's photos, newest first: item 3 is the red and blue one.
    private Phone PhotoCardWithRedBluePhoto(Phone signedIn = null)
    {
        var phone = OpenPhotoCard(signedIn);
        phone.TapItem("recyclerViewMediaStore", 3);
        Assert.Equal("Customise card", phone.Find<TextView>("title").Text);
        return phone;
    }

    /// <summary>
    /// Single fails unless the card has exactly one photo view model; index selects a cell of its
    /// layout.
    /// </summary>
    private static IPhotoEditorView Cell(PostcardActivity postcard, int index = 0)
        => postcard.ViewModel.Children.OfType<PostcardPhotoViewModel>().Single().PhotoEditorViews[index];

    [Fact]
    public void PhotoFromTheGallery_FillsTheFront_AndTheEditorRendersTheCardFromIt()
    {
        var phone = PhotoCardWithRedBluePhoto();
        var postcard = Postcard(phone);

        // CardId is nullable, and Value throws if the card has no id yet.
        var cardId = postcard.ViewModel.CardId!.Value;
        var services = ServiceLocator.Current;
        var card = services.GetRequiredService<ICardService>().FirstOrDefaultAsync(cardId).GetAwaiter().GetResult();
        var editor = new PhotoEditor();
        // The card's stored transforms are replayed, then the resize to the final card size goes
        // in at index 1, after the first stored transform.
        editor.AddTransforms(new JsonTransformSerializer().Deserialize(card.Photo.Transforms));
        var size = services.GetRequiredService<ICardRatio>().GetDefaultSizeForFinalCard();
        editor.InsertTransformAt(new ResizeTransform((int)size.Width, (int)size.Height), 1);
        var path = services.GetRequiredService<ICardFolderService>().GetFinalFilePathForCardAsync(cardId).GetAwaiter().GetResult();
        // A white image of the final size is the base handed to the editor; the photo itself comes
        // in through the transforms.
        using (var white = Bitmaps.WithColor(new System.Drawing.Size((int)size.Width, (int)size.Height), Color.White).ToImageSource())
        using (var file = File.Create(path))
        {
            // Written as JPEG at quality 90 to the card's final path, which is then read back.
            editor.ApplyTransformsOnImage(white).ToNative().Compress(Bitmap.CompressFormat.Jpeg, 90, file);
        }

        Assert.NotNull(Cell(postcard).ImageSource);
        // The size check relies on the noisy source photo giving the JPEG a real photo's weight.
        Assert.True(new FileInfo(path).Length > 38000);
        using var rendered = SKBitmap.Decode(path);
        Assert.Equal(((int)size.Width, (int)size.Height), (rendered.Width, rendered.Height));
        // Samples at a quarter and three quarters of the width at mid height, one in each colour
        // half of the source.
        var (left, right) = (rendered.GetPixel(rendered.Width / 4, rendered.Height / 2), rendered.GetPixel(rendered.Width * 3 / 4, rendered.Height / 2));
        // The 150 and 100 thresholds leave room for the plus or minus 40 noise and JPEG loss.
        Assert.True(left.Red > 150 && left.Blue < 100, $"left {left}");
        Assert.True(right.Blue > 150 && right.Red < 100, $"right {right}");
    }

    [Fact]
    public void LayoutWithThreeCells_IsFilledFromTheGalleryThePickerAndTheCamera()
    {
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard", 2);
        phone.Tap("go_previous");
        phone.Tap("go_previous");
        // Layout item 4 is the three-cell one, as the title 1/3 confirms.
        phone.TapItem("fragment_postcard_layout_recyclerView", 4);
        Assert.Equal("Add photo 1/3", phone.Find<TextView>("title").Text);

        phone.TapItem("recyclerViewMediaStore", 2);
        phone.TapItem("recyclerViewMediaStore", 1);
        phone.Tap("Photo library");
        Assert.Contains("1 green.jpg", phone.Screen());
        phone.Pick(2);
        Assert.Equal("Add photo 3/3", phone.Find<TextView>("title").Text);
        phone.TapItem("recyclerViewMediaStore", 1);
        phone.Tap("Take a photo");
        phone.TapItem("recyclerViewMediaStore", 1);
        phone.Tap("Take a photo");
        phone.Camera(System.IO.Path.Combine(media, "green.jpg"));

        var postcard = Postcard(phone);
        Assert.Equal("Customise card", phone.Find<TextView>("title").Text);
        // Each of the three cells must hold an image, whether it came from the gallery, the picker
        // or the camera.
        Assert.All(Enumerable.Range(0, 3), i => Assert.NotNull(Cell(postcard, i).ImageSource));
    }

    // The photo card's photo, touched, offers the filters: the one at item n is chosen.
    private Phone PhotoCardWithFilter(int item)
    {
        var phone = PhotoCardWithRedBluePhoto();
        // Touching the front at (50, 50) opens the photo's menu, where the filter option is.
        phone.Touch("recto", 50, 50);
        phone.Tap("filter");
        phone.TapItem("filterRecyclerView", item);
        phone.Tap("action_ok");
        return phone;
    }

    [Fact]
    public void Filter_ChosenOnThePhoto_JoinsItsTransforms()
    {
        var phone = PhotoCardWithFilter(2);

        Assert.Contains(Cell(Postcard(phone)).Transforms, t => t is ImageFilterTransform);
    }

    // The filter's check of the photo's editor that the text replaces before it is laid out polls on in the background (the app's own loop, as on a phone): the phone is idle all the same.
    [Fact]
    public void FilterThenATextAndAMessage_LeaveThePhoneIdle()
    {
        var phone = PhotoCardWithFilter(3);
        phone.Tap("go_next");
        phone.Tap("customization_card_text");
        phone.Type("text", "Hi");
        phone.Tap("action_done");
        phone.Tap("action_done");
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("message");
        phone.Type("message", "Hello");
        phone.Tap("nav_alert_toolbar_ok");

        // RunUntilIdle returns true once the phone has no pending work, even with the background
        // check still running.
        Assert.True(phone.RunUntilIdle());
    }

    [Fact]
    public void OverlayFromTheServersList_IsDrawnOverTheFront()
    {
        var phone = PhotoCardWithRedBluePhoto();
        phone.Tap("customization_card_overlay");
        Assert.Contains("Cadres", phone.Screen());
        phone.TapItem("overlayActivity_recyclerViewSubject", 2);
        phone.TapItem("overlayActivity_recyclerView", 1);
        phone.Tap("menu_button_confirm");

        Assert.Contains(Postcard(phone).GetPhotoEditorView().Transforms, t => t is ImageOverlayTransform);
    }

    // The sticker takes its place in the middle of the front as the sticker screen draws it: the card sent shows the photo around it.
    [Fact]
    public void StickerFromTheServersList_IsDrawnInTheMiddleOfTheFront_OfTheCardSent()
    {
        // The customise callback runs on the signed-in card before its back is reached; cardId
        // comes back from the send.
        SendACard(out var cardId, phone =>
        {
            phone.Tap("customization_card_stickers");
            phone.TapItem("activity_sticker_recyclerView", 2);
            phone.Tap("toolbarbuttonitem_action");
            Assert.Contains(Postcard(phone).GetPhotoEditorView().Transforms, t => t is DrawImageTransform);
        });

        using var final = SKBitmap.Decode(Service<ICardFolderService>().GetFinalFilePathForCardAsync(cardId).GetAwaiter().GetResult());
        // Samples at one eighth and seven eighths of the width, farther out than the earlier
        // quarter points, so the sticker in the middle covers neither.
        var (left, right) = (final.GetPixel(final.Width / 8, final.Height / 2), final.GetPixel(final.Width * 7 / 8, final.Height / 2));
        Assert.True(left.Red > 150 && left.Blue < 100, $"left {left}");
        Assert.True(right.Blue > 150 && right.Red < 100, $"right {right}");
    }

    [Fact]
    public void Text_RefusesEmoji_AndIsDrawnInItsColour()
    {
        var phone = PhotoCardWithRedBluePhoto();
        phone.Tap("customization_card_text");
        phone.Type("text", "Hello 😀");
        // The field stays empty after the emoji text: the whole input is refused, not only the
        // emoji.
        Assert.Equal(string.Empty, phone.Find<EditText>("text").Text);
        phone.Type("text", "Hello Brussels");
        phone.TapItem("recyclerView", 5);
        phone.Tap("action_done");
        phone.Tap("action_done");

        // Single fails if the text was added twice or not at all.
        var text = Assert.Single(Postcard(phone).GetPhotoEditorView().Transforms.OfType<DrawTextTransform>());
        Assert.Equal("Hello Brussels", text.Text);
    }

    // Back to the card, the verso shows the message in the chosen font, size and colour.
    [Fact]
    public void Message_WithItsFontSizeAndColour_ShowsOnTheBack()
    {
        var phone = PhotoCardWithRedBluePhoto();
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("message");
        phone.Tap("Font");
        phone.Tap("Aa", 3);
        phone.Tap("fontValidationButton");
        phone.Tap("Size");
        phone.Tap("L");
        phone.Tap("fontValidationButton");
        phone.Tap("Colour");
        phone.Tap("colorDisplayView", 4);
        phone.Tap("fontValidationButton");
        phone.Type("message", "Greetings from Brussels!");
        phone.Tap("nav_alert_toolbar_ok");

        var postcard = Postcard(phone);
        Assert.Equal("Greetings from Brussels!", postcard.FindViewById<TextView>(Resource("message_view")).Text);
        var font = postcard.ViewModel.FontSettings;
        // The stored size in pixels is converted back to the FontSize enum before comparing.
        Assert.Equal(("Lora", FontSize.L), (font.Name, font.Size.GetFromPixels()));
        // A colour of 0 would mean none was set.
        Assert.NotEqual(0, font.Color);
    }

    [Fact]
    public void Message_PastTheLastLineOfTheSmallestSize_IsTooLong()
    {
        var phone = PhotoCardWithRedBluePhoto();
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("message");
        // The phrase is 29 characters, so 60 copies with 59 spaces make 1799 characters; the
        // second, longer entry must hit the line limit.
        var message = string.Join(' ', Enumerable.Repeat("Greetings from sunny Brussels", 60));
        phone.Type("message", message);
        phone.Type("message", message + " and more");

        Assert.Contains("You have reached the maximum number of lines.", phone.Screen());
    }

    [Fact]
    public void VideoCard_VideoFromTheGallery_BecomesTheCardsVideo()
    {
        // A 10-second clip; the probed duration of the card's video may lie between 9 and 11
        // seconds.
        Video("short.mp4", 10);
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendMovie");
        phone.TapItem("videos", 2);
        phone.Tap("done");

        var postcard = Postcard(phone);
        Assert.True(postcard.ViewModel.HasVideo);
        Assert.Equal("Layout", postcard.ViewModel.Title);
        Assert.InRange(Duration(ServiceLocator.Current.GetRequiredService<ICardFolderService>().GetVideoFilePathForCardAsync(postcard.ViewModel.CardId!.Value).GetAwaiter().GetResult()), 9, 11);
    }

    [Fact]
    public void VideoCard_LongVideo_IsTooLong_UntilTrimmedToTheAllowedLength()
    {
        Video("long.mp4", 75);
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendMovie");
        phone.TapItem("videos", 2);
        // 75 seconds shows as 01:15 on the slider.
        Assert.Equal("01:15", phone.Find<TextView>("slider_right_text").Text);
        phone.Tap("done");
        Assert.Contains("Video too long", phone.Screen());
        phone.Tap("btn_Action_One");
        phone.Drag("timelineView", 100, 75);
        Assert.Equal("00:56", phone.Find<TextView>("slider_right_text").Text);
        phone.Tap("done");

        Assert.Equal("Layout", Postcard(phone).ViewModel.Title);
        var video = ServiceLocator.Current.GetRequiredService<ICardFolderService>().GetVideoFilePathForCardAsync(Postcard(phone).ViewModel.CardId!.Value).GetAwaiter().GetResult();
        // The range allows a little on either side of the 56 seconds shown after the drag.
        Assert.InRange(Duration(video), 55, 58);
    }

    // The card's back, its recipient John Doe typed in.
    private static void AddJohnDoe(Phone phone)
    {
        phone.Tap("recipients");
        EnterJohnDoe(phone);
        Assert.Equal("John Doe", phone.Find<TextView>("contact_name").Text);
        phone.Tap("action_done");
    }

    // From the contact list, a new contact John Doe typed in (Brussels found by its postal code) and saved.
    internal static void EnterJohnDoe(Phone phone)
    {
        phone.Tap("addContact");
        phone.Tap("Enter manually");
        // Each field id is typed with its value in this order.
        foreach (var (field, value) in new[] { ("input_firstname", "John"), ("input_lastname", "Doe"), ("input_street", "Rue Neuve"), ("input_number", "1") })
        {
            phone.Type(field, value);
        }

        phone.Tap("input_city");
        // The city is looked up by postal code 1000 and picked by the upper-case name the list
        // shows.
        phone.Type("city_search", "1000");
        phone.Tap("BRUXELLES");

        phone.Tap("btn_confirm");
    }

    [Fact]
    public void Send_WithoutARecipient_Refuses_ThenGoesOnToTheRecipientsAndTheUpload_WhichAsksForASignIn()
    {
        var phone = PhotoCardWithRedBluePhoto();
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("sendButton");
        Assert.Contains("No recipient", phone.Screen());
        phone.Tap("btn_Action_One");
        AddJohnDoe(phone);
        Assert.Contains("1000 BRUXELLES", phone.Find<TextView>("recipients_label").Text);
        var cardId = Postcard(phone).ViewModel.CardId!.Value;
        phone.Tap("sendButton");

        // Without sign-in, sending leads to the sign-in welcome, yet the recipient is already
        // saved on the card.
        Assert.IsType<SignInWelcomeActivity>(phone.Activity);
        var card = Service<ICardService>().FirstOrDefaultAsync(cardId).GetAwaiter().GetResult();
        Assert.Equal("Doe", Assert.Single(card.CardAddresses).Recipient.LastName);
    }

    // Signed in, the card (customised first, if asked) with its recipient is sent: the upload makes its final image and sends it, and the server's payment page opens.
    private Phone SendACard(out int cardId, Action<Phone> customise = null)
    {
        var phone = PhotoCardWithRedBluePhoto(SignInAnn(media));
        customise?.Invoke(phone);
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        AddJohnDoe(phone);
        cardId = Postcard(phone).ViewModel.CardId!.Value;
        phone.Tap("sendButton");

        Assert.IsType<WebviewActivity>(phone.Activity);
        // The upload has written the final image, and it has a real photo's weight.
        Assert.True(new FileInfo(Service<ICardFolderService>().GetFinalFilePathForCardAsync(cardId).GetAwaiter().GetResult()).Length > 38000);
        return phone;
    }

    private int LastOrder()
    {
        // Orders are read under the server's lock; Max throws if there are none, and the highest
        // key is taken as the newest, which the resend check below relies on.
        lock (server.Lock)
        {
            return server.Orders.Keys.Max();
        }
    }

    [Fact]
    public void Send_UploadsTheCard_ThePaymentIsRefused_ThenTheCardIsSentAgainAndCanceled()
    {
        var phone = SendACard(out _);
        var order = LastOrder();
        Assert.Equal($"/en/Card/Pay/{order}", new Uri(phone.Find<Android.Webkit.WebView>("webview").Url).AbsolutePath);
        Assert.Contains("1 card(s)", phone.Screen());

        // Paying an order the server has not marked paid ends on the refused screen.
        phone.Tap("Pay");
        Assert.IsType<EndUploadActivity>(phone.Activity);
        Assert.Equal(L.end_upload_card_refused_paid_subtitle, phone.Find<TextView>("end_upload_main_title").Text);

        phone.Tap("end_upload_resend");
        Assert.IsType<WebviewActivity>(phone.Activity);
        // Sending again creates a new order with a higher key.
        Assert.True(LastOrder() > order);
        phone.Tap("Cancel");
        Assert.Equal(L.end_upload_card_canceled_paid_subtitle, phone.Find<TextView>("end_upload_main_title").Text);
        phone.Tap("end_upload_back");
        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }

    [Fact]
    public void Send_APaidOrder_EndsPaid_AndTheCardIsSent()
    {
        var phone = SendACard(out var cardId);
        // The order is marked paid on the server before Pay is tapped, so the end screen reports
        // it paid.
        server.MarkPaid(LastOrder());

        phone.Tap("Pay");
        Assert.Equal(L.end_upload_card_status_paid_subtitle, phone.Find<TextView>("end_upload_main_title").Text);
        Assert.Contains(Off(() => Service<ICardService>().GetAllSendedAsync()), c => c.Id == cardId);
        // A paid card gets no resend button.
        Assert.Null(phone.Find("end_upload_resend"));
    }

    [Fact]
    public void Send_WithTheLayoutsCellLeftEmpty_SaysThePhotoIsMissing()
    {
        // The layout's cell is left empty, so the recipient message comes first and the missing
        // photo only after it is dismissed.
        var phone = OpenPhotoCard();
        phone.Tap("go_next");
        phone.Tap("go_next");
        phone.Tap("btn_Action_Two");
        phone.Tap("sendButton");
        Assert.Contains("Please add at least one recipient.", phone.Screen());
        phone.Tap("btn_Action_One");

        Assert.Contains("Please add a photo to your card.", phone.Screen());
    }

    [Fact]
    public void PhotosRefused_SendsThePersonToTheSettings()
    {
        // Set before Launch so the photo permission request is refused.
        ActivityThread.GrantsPermissions = false;
        var phone = Launch(media);
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard");

        Assert.Contains("Access to your photos was denied.", phone.Screen());
    }

    // A noisy photo, one colour on its left half and another on its right, so that its JPEG has the weight of a real photo.
    private void Photo(string name, SKColor left, SKColor right, DateTime time)
    {
        // A fixed seed gives both photos the same noise on every run.
        var random = new Random(7);
        using var bitmap = new SKBitmap(900, 600);
        for (var y = 0; y < bitmap.Height; y++)
        {
            for (var x = 0; x < bitmap.Width; x++)
            {
                // x below 450 takes the left colour, the rest the right one.
                var colour = x < bitmap.Width / 2 ? left : right;
                bitmap.SetPixel(x, y, new SKColor(Noise(colour.Red), Noise(colour.Green), Noise(colour.Blue)));
            }
        }

        var path = System.IO.Path.Combine(media, name);
        using (var file = File.Create(path))
        {
            bitmap.Encode(file, SKEncodedImageFormat.Jpeg, 90);
        }

        // Set after the file is closed, since writing would reset it to now.
        File.SetLastWriteTime(path, time);
        // Next(-40, 40) yields -40 to 39; the clamp keeps the sum in 0 to 255, so 255 + 30 stays
        // 255 and 0 - 20 becomes 0.
        byte Noise(byte value) => (byte)Math.Clamp(value + random.Next(-40, 40), 0, 255);
    }

    // A test pattern video of the given seconds with a key frame each second (Debian's ffmpeg).
    private void Video(string name, int seconds)
        => Run("ffmpeg", $"-v error -y -f lavfi -i testsrc=duration={seconds}:size=320x240:rate=25 -g 25 -pix_fmt yuv420p {System.IO.Path.Combine(media, name)}");

    /// <summary>
    /// ffprobe prints the duration in seconds; invariant culture parses its decimal point under any
    /// locale.
    /// </summary>
    private static double Duration(string path)
        => double.Parse(Run("ffprobe", $"-v error -show_entries format=duration -of csv=p=0 {path}"), System.Globalization.CultureInfo.InvariantCulture);

    private static string Run(string program, string arguments)
    {
        using var process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true })!;
        // The output is read to its end before waiting, so a full pipe cannot block the process
        // from exiting.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        Assert.Equal(0, process.ExitCode);
        // Trimming removes the trailing newline before the caller parses it.
        return output.Trim();
    }
}
