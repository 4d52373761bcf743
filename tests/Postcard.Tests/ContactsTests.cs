/*
 * Adds, edits and deletes recipient contacts through the card flow on a simulated phone, then
 * checks both the list on screen and what the contact service stored. OpenRecipients walks from
 * Home to the photo card's recipient list. FillContactForm opens manual entry and fills everything
 * but the city. Each test then sets the city by the picker or, through
 * TypeCityElsewhereThenBelgium, as typed text that goes through the server's address check.
 * SavedAddresses reads every stored contact back as one formatted line.
 */
using Android.Widget;
using Device;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Address.Validation;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;
using Quaritro.Xamarin.CrossPlatform;
using Xunit;

namespace Postcard.Tests;

/// <summary>The contacts a card's recipients are picked from, as a person keeps them from the card's back.</summary>
public class ContactsTests : PhoneTests
{
    // The photo card's back, then its recipients: the contact list, selectable.
    private Phone OpenRecipients()
    {
        var phone = Launch();
        phone.Tap("splash_skip_button");
        phone.Tap("cellHomeCard_buttonSendCard");
        phone.Tap("go_next");
        // Dismisses the dialog that go_next opens with its second button.
        phone.Tap("btn_Action_Two");
        phone.Tap("recipients");
        Assert.IsType<ContactListActivity>(phone.Activity);
        return phone;
    }

    // The contact form, filled but for its city.
    private static void FillContactForm(Phone phone, string number = "2")
    {
        // Chooses manual entry in the add dialog.
        phone.Tap("addContact");
        phone.Tap("Enter manually");
        phone.Type("input_firstname", "Ann");
        phone.Type("input_lastname", "Peeters");
        phone.Type("input_street", "Rue Léopold");
        phone.Type("input_number", number);
    }

    // A city typed as in another country, then Belgium chosen again: the city stays as typed.
    private static void TypeCityElsewhereThenBelgium(Phone phone, string postalCode, string city)
    {
        // Because the city is typed rather than picked from the Belgian list, confirming runs the
        // server's address check, as the two tests that use this show.
        phone.Tap("input_country");
        phone.Tap("France");
        phone.Type("input_postal_code", postalCode);
        phone.Type("input_city", city);
        phone.Tap("input_country");
        phone.Tap("Belgium");
    }

    private static List<string> SavedAddresses()
        => Task.Run(() => ServiceLocator.Current.GetRequiredService<IContactService>().GetAllAsync()).Result.Select(c => $"{c.StreetNumber}, {c.City?.PostalCode} {c.City?.Name}").ToList();

    [Fact]
    public void Contact_WithItsCityFoundInTheList_IsSavedAndPicked()
    {
        var phone = OpenRecipients();
        FillContactForm(phone);
        phone.Tap("input_city");
        phone.Type("city_search", "4000");
        // Searching 4000 leaves three cities in the list.
        Assert.Equal(3, phone.Find<AndroidX.RecyclerView.Widget.RecyclerView>("city_list").ChildCount);
        phone.Tap("LIÈGE");
        phone.Tap("btn_confirm");

        Assert.Equal("Ann Peeters", phone.Find<TextView>("contact_name").Text);
        // A contact saved from the recipient list comes back selected for the card.
        Assert.True(phone.Find<CompoundButton>("contact_select").Checked);
        Assert.Equal(new[] { "Rue Léopold 2, 4000 LIÈGE" }, SavedAddresses());
    }

    [Fact]
    public void Contact_WithoutNumber_IsRefusedWithItsFieldsError()
    {
        var phone = OpenRecipients();
        FillContactForm(phone, number: string.Empty);
        phone.Tap("input_city");
        phone.Tap("GLAIN");
        phone.Tap("btn_confirm");

        // The form stays open with the number's error, and nothing is stored.
        Assert.IsType<CreateContactAddress>(phone.Activity);
        Assert.Contains("! Please enter a number.", phone.Screen());
        Assert.Empty(SavedAddresses());
    }

    [Fact]
    public void Contact_IsEditedThenDeleted()
    {
        var phone = OpenRecipients();
        FillContactForm(phone);
        phone.Tap("input_city");
        phone.Tap("GLAIN");
        phone.Tap("btn_confirm");

        phone.Tap("contact_edit");
        phone.Type("input_street", "Place Saint-Lambert");
        phone.Tap("btn_confirm");
        Assert.StartsWith("Place Saint-Lambert 2", phone.Find<TextView>("contact_address").Text);
        // Editing updates the stored contact instead of adding a second one.
        Assert.Equal(new[] { "Place Saint-Lambert 2, 4000 GLAIN" }, SavedAddresses());

        // A long press opens the contact's menu.
        phone.Hold("contact_name");
        phone.Tap("Delete");
        Assert.Equal("No recipients yet", phone.Find<TextView>("hasNoContactTitle").Text);
        Assert.Empty(SavedAddresses());
    }

    [Fact]
    public void AddressWithACityMisspelled_GetsTheServersSuggestion_WhichIsSaved()
    {
        var phone = OpenRecipients();
        FillContactForm(phone);
        TypeCityElsewhereThenBelgium(phone, "4000", "Liege");
        phone.Tap("btn_confirm");
        Assert.IsType<AddressValidationActivity>(phone.Activity);
        // The first button continues to the proposals, where the server's spelling with its accent
        // is offered.
        phone.Tap("btn_Action_One");
        Assert.Contains("4000 Liège", phone.Find<TextView>("address_validation_address", 2).Text);

        // Using the proposal saves the contact once and returns to the list.
        phone.Tap("address_validation_use", 2);

        Assert.Equal("Ann Peeters", phone.Find<TextView>("contact_name").Text);
        Assert.Single(SavedAddresses());
    }

    [Fact]
    public void AddressNotRecognized_IsSavedOnlyWhenThePersonSkipsTheCheck()
    {
        var phone = OpenRecipients();
        FillContactForm(phone);
        TypeCityElsewhereThenBelgium(phone, "9999", "Nowhere");
        phone.Tap("btn_confirm");
        // The server doesn't recognize 9999, and the dialog's second button goes back without
        // saving.
        Assert.Contains("This address was not recognised.", phone.Screen());
        phone.Tap("btn_Action_Two");
        Assert.Empty(SavedAddresses());

        phone.Tap("btn_confirm");
        // Confirming again with the first button keeps the address as typed, stored with the city
        // in capitals.
        phone.Tap("btn_Action_One");

        Assert.Equal(new[] { "Rue Léopold 2, 9999 NOWHERE" }, SavedAddresses());
    }

    [Fact]
    public void CityPicker_LeftWithoutACity_LeavesTheFieldEmpty()
    {
        var phone = OpenRecipients();
        FillContactForm(phone);
        phone.Tap("input_city");
        // Leaving the picker without a choice returns to the form with the city field empty.
        phone.Back();

        Assert.IsType<CreateContactAddress>(phone.Activity);
        Assert.Equal(string.Empty, phone.Find<Google.Android.Material.TextField.TextInputLayout>("input_city").EditText.Text);
    }
}
