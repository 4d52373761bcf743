/*
 * Single callback reporting the CityItemViewModel selected in a list.
 */
using Postcard.Mobile.Client.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Core.Interfaces;

public interface IPostcardCityListDataSource
{
    void SelectedCityItemViewModel(CityItemViewModel item);
}
