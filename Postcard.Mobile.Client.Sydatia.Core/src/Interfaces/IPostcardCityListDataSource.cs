/*
 * Declares one method that receives a selected CityItemViewModel.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Core.Interfaces;

public interface IPostcardCityListDataSource
{
    void SelectedCityItemViewModel(CityItemViewModel item);
}
