/*
 * Asks the implementer to color a text range with an integer hex color.
 */
using System;
namespace Postcard.Mobile.Client.Core.Delegate
{
    public interface IAddressValidationResultItemViewModelDelegate
    {
        void OnColorTextInRange(Tuple<int, int> range, int hexColor);
    }
}
