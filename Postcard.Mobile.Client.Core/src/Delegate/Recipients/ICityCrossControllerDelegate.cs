/*
 * Two city-selection contracts: a controller-side click callback, and a view-model side that also
 * loads cities asynchronously.
 */
using Postcard.Mobile.Client.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Core.Delegate.Recipients
{
    public interface ICityCrossControllerDelegate
    {
        void CityClick(CityItemViewModel city);
    }

    public interface ICityViewModelDelegate
    {
        void OnCityClick(CityItemViewModel city);
        Task<List<CityItemViewModel>> GetCityAsync();
    }
}
