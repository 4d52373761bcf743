/*
 * Declares one method that receives a selected CountryItemViewModel, the country counterpart of
 * the city data source.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Core.Interfaces;

public interface IPostcardCountryListDataSource
{
    void SelectedCountryItemViewModel(CountryItemViewModel item);
}
