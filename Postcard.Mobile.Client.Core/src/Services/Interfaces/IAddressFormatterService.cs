using Postcard.Mobile.Client.Core.ViewModels.Recipients;
using Postcard.Mobile.Client.Core.ViewModels.ReturnAddress;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    /// <summary>
    /// Addresse formatter service.
    /// </summary>
    public interface IAddressFormatterService
    {
        /// <summary>
        /// Gets the formatted address.
        /// </summary>
        /// <returns>The formatted address.</returns>
        /// <param name="recipient">Recipient.</param>
        string GetFormattedAddress(RecipientItemViewModel recipient);
        /// <summary>
        /// Gets the formatted address.
        /// </summary>
        /// <returns>The formatted address.</returns>
        /// <param name="recipients">Recipients.</param>
        string GetFormattedAddress(List<RecipientItemViewModel> recipients);
        /// <summary>
        /// Gets the formatted address.
        /// </summary>
        /// <returns>The formatted address.</returns>
        /// <param name="returnAddressViewModel">Return address.</param>
        string GetFormattedAddress(ReturnAddressViewModel returnAddressViewModel);
    }
}
