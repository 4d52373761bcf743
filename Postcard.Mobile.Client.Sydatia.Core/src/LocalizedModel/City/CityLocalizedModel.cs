/*
 * Supplies the city picker's title and the placeholder for its search field.
 */
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.City
{
    public class CityLocalizedModel
    {
        public string Title => L.recipient_address_city;
        public string SearchCityTextField => L.recipient_search_city_textfield_placeholder;
    }
}
