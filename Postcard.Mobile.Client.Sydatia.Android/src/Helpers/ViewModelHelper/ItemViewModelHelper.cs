/*
 * Decides whether a saved contact has the same name and address as a recipient by comparing name,
 * street and company fields, plus the city and country ids.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;

namespace Postcard.Mobile.Client.Sydatia.Android.Helpers.ViewModelHelper;

public static class ItemViewModelHelper
{
    public static bool ItemViewModelComparaision(this ContactItemViewModel contactItemVm, RecipientItemViewModel recipientItemViewModel)
    {
        // A null contact counts as no match and does not throw.
        if (contactItemVm is null)
        {
            return false;
        }

        // The static string.Equals is ordinal and case-sensitive, and two null fields count as
        // equal, so "Main" and "main" do not match.
        return string.Equals(recipientItemViewModel.FirstName, contactItemVm.FirstName)
               && string.Equals(recipientItemViewModel.LastName, contactItemVm.LastName)
               && string.Equals(recipientItemViewModel.Number, contactItemVm.Number)
               && string.Equals(recipientItemViewModel.Street, contactItemVm.Street)
               && string.Equals(recipientItemViewModel.Box, contactItemVm.Box)
               && string.Equals(recipientItemViewModel.Company, contactItemVm.Company)
               && Equals(recipientItemViewModel.City.Id, contactItemVm.City.Id)
               && Equals(recipientItemViewModel.Country.Id, contactItemVm.Country.Id);
    }
}
