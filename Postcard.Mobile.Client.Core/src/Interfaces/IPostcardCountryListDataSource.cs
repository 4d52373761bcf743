/*
 * Single callback reporting the CountryItemViewModel selected in a list.
 */
using Postcard.Mobile.Client.Core.ViewModels.Country;

namespace Postcard.Mobile.Client.Core.Interfaces
{
    public interface IPostcardCountryListDataSource
    {
        void SelectedCountryItemViewModel(CountryItemViewModel item);
    }
}
