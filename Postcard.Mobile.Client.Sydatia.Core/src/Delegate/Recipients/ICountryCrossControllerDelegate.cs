/*
 * Declares a callback that takes a clicked CountryItemViewModel, plus a parameterless
 * OnCountriesFetched notice.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface ICountryCrossControllerDelegate
{
    public void CountryClick(CountryItemViewModel country);

    public void OnCountriesFetched();
}
