/*
 * Country-selection contracts: the controller side gets clicks plus a payload-free
 * OnCountriesFetched notice, and the view-model side also loads countries asynchronously.
 */
using Postcard.Mobile.Client.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface ICountryCrossControllerDelegate
    {
        void CountryClick(CountryItemViewModel country);
        void OnCountriesFetched();
    }

    public interface ICountryViewModelDelegate
    {
        void OnCountryClick(CountryItemViewModel country);
        Task<List<CountryItemViewModel>> GetCountriesAsync();
    }
}
