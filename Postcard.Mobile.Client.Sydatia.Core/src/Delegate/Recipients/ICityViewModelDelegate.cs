/*
 * Declares the two operations a city list needs: handling a click on a CityItemViewModel and
 * loading the list of city items asynchronously.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface ICityViewModelDelegate
{
    public void OnCityClick(CityItemViewModel city);

    public Task<List<CityItemViewModel>> GetCityAsync();
}
