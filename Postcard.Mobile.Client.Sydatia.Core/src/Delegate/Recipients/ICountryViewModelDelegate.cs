/*
 * Declares the country counterpart of the city delegate: a click handler for a
 * CountryItemViewModel and an async method that returns the country items as a list.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface ICountryViewModelDelegate
{
    public void OnCountryClick(CountryItemViewModel country);

    public Task<List<CountryItemViewModel>> GetCountriesAsync();
}
