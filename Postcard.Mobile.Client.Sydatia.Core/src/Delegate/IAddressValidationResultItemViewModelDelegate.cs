/*
 * Asks the view to color a text range, given as an int pair, with a hex color.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Delegate
{
    using System;

    public interface IAddressValidationResultItemViewModelDelegate
    {
        void OnColorTextInRange(Tuple<int, int> range, int hexColor);
    }
}
