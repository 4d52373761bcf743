/*
 * Declares a single callback that hands a CityItemViewModel to its implementer.
 */
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.City;

namespace Postcard.Mobile.Client.Sydatia.Core.Delegate.Recipients;

public interface ICityCrossControllerDelegate
{
    public void CityClick(CityItemViewModel city);
}
