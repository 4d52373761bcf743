using Android.App;
using Android.Widget;
using Device;
using Google.Android.Material.TextField;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Home;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Link;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;
using Xunit;

namespace Postcard.Tests;

/// <summary>Birthday reminders, the phone's contacts and app links, as a person meets them on the device: the phone's clock moved with `date`, a notification tapped, a contact picked, an address opened.</summary>
public sealed class RemindersAndLinksTests : PhoneTests, IDisposable
{
    private Phone phone;

    void IDisposable.Dispose()
    {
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
        phone = Launch();
        if (contacts != null)
        {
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
        var phone = OpenRecipients();
        phone.Tap("Enter manually");
        foreach (var (field, value) in new[] { ("input_firstname", "Jane"), ("input_lastname", "Roe"), ("input_street", "Rue Neuve"), ("input_number", "1") })
        {
            phone.Type(field, value);
        }

        phone.Tap("input_city");
        phone.Tap("BRUXELLES");

        if (birthday is { } date)
        {
            phone.Tap("input_birthdate");
            phone.Type("month", date.Month.ToString());
            phone.Type("day", date.Day.ToString());
            phone.Tap("birthday_button");
        }

        phone.Tap("btn_confirm");
        Assert.IsType<ContactListActivity>(phone.Activity);
        return phone;
    }

    private static string Field(Phone phone, string id) => phone.Find<TextInputLayout>(id).EditText.Text;

    [Fact]
    public void BirthdayReminder_AWeekBefore_PostsANotification_ThatOpensHomeOnTheBirthdayCards()
    {
        var phone = EnterJaneRoe(DateTime.Today.AddDays(30));

        phone.SetClock(DateTime.Today.AddDays(22).AddHours(23));
        Assert.Empty(ActivityThread.Notifications);
        phone.SetClock(DateTime.Today.AddDays(23).AddHours(23));
        Assert.Contains("Jane Roe", Assert.Single(ActivityThread.Notifications).Text);
        phone.TapNotification(1);

        Assert.IsType<HomeActivity>(phone.Activity);
        Assert.Equal("Birthday of Jane Roe", phone.Find<TextView>("cellHome_textViewTitle").Text);
        Assert.Empty(ActivityThread.Notifications);
    }

    [Fact]
    public void Contact_WithoutABirthday_GetsNoReminder()
    {
        var phone = EnterJaneRoe(null);

        phone.SetClock(DateTime.Today.AddDays(400));

        Assert.Empty(ActivityThread.Notifications);
    }

    [Fact]
    public void PhoneContact_Picked_PrefillsTheContactForm()
    {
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
        var phone = OpenRecipients("""[{ "name": "Max Mustermann" }]""");
        phone.Tap("From address book");
        phone.Pick(1);
        Assert.Equal(("Max", "Mustermann", string.Empty), (Field(phone, "input_firstname"), Field(phone, "input_lastname"), Field(phone, "input_street")));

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
        Assert.DoesNotContain(ActivityThread.Activities, a => a is DeeplinkActivity);
    }

    [Fact]
    public void AppLink_Video_OpensTheAppLinkActivity()
    {
        phone = Launch();
        phone.Tap("splash_skip_button");

        phone.Open("be.sydatia.mobilepostcard://video/42");

        Assert.IsType<AppLinkActivity>(phone.Activity);
        Assert.Empty(phone.Crashes);
    }
}
