/*
 * Registers one "Base" case for the contact address screen, with new country and city items
 * already set, so Country and City hold objects rather than null from the start.
 */
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts;
using Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Suites;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Android.App.TestUI.Recipient;

public class CreateContactAddressTestSuite : UITestSuiteActivity<CreateContactAddress, CreateOrEditContactViewModel>
{
    public CreateContactAddressTestSuite()
    {
        Name = "RecipientAddress";
        Add("Base",() => new CreateOrEditContactViewModel
        {
            Country = new CountryItemViewModel(),
            City = new CityItemViewModel()
        });
    }
}
